/*
 * Checks three game behaviours that go through outside libraries: the space key registering as
 * player 0's trigger, a Localize label retranslating when SetLanguage switches language, and
 * PositionAwayScreen deactivating only once its hide tween ends. Each test advances frames with
 * HostLoop and asserts the state between them.
 */
using I2.Loc;
using Syrolin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game's scripts over the outside libraries' stand-ins: input, localization and tweens.
/// </summary>
public class OutsideLibrariesTests : GameTest
{
	[Fact]
	public void ActionKeyTriggersThePlayer ()
	{
		// The input manager singleton is touched so it exists before the first frame; with no key
		// held the trigger must read false.
		_ = GameObjectSingleton<InputStateManager>.Instance;
		HostLoop.Frame();
		Assert.False(GameInput.triggerActivated(0, false));

		Input.SetKey("space", true);
		HostLoop.Frame();
		Assert.True(GameInput.triggerActivated(0, false));

		Input.SetKey("space", false);
		HostLoop.Frame();
		Assert.False(GameInput.triggerActivated(0, false));
	}

	[Fact]
	public void SwitchingLanguageRetranslates ()
	{
		GameObject label = new GameObject("Label");
		Text text = label.AddComponent<Text>();
		label.AddComponent<Localize>().Term = "warning/cancel";
		HostLoop.Frame();
		Assert.Equal("No", text.text);
		Assert.Equal("Yes", Loca.Get("warning/confirm"));
		// An unknown term comes back as the term with a leading "!", not as an empty string or an
		// exception.
		Assert.Equal("!no/such/term", Loca.Get("no/such/term"));

		SetLanguage button = new GameObject("German").AddComponent<SetLanguage>();
		button._Language = "German";
		button.ApplyLanguage();
		Assert.Equal("Ja", Loca.Get("warning/confirm"));
		Assert.Equal("Nein", text.text);

		// An unknown language name is refused: the current language stays German and lookups keep
		// returning German text.
		LocalizationManager.CurrentLanguage = "Klingon";
		Assert.Equal("German", LocalizationManager.CurrentLanguage);
		Assert.Equal("Ja", Loca.Get("warning/confirm"));
	}

	[Fact]
	public void ScreenHidesOnlyAfterItsTweenCompletes ()
	{
		PositionAwayScreen screen = new GameObject("Screen").AddComponent<PositionAwayScreen>();
		screen.duration = 1f;
		screen.hideDestination = new Vector3(0, 10, 0);
		screen.hide();
		// Halfway through the 1 s tween the screen is still active and its y lies strictly between
		// the start and the destination of 10.
		HostLoop.RunSeconds(0.5f);
		Assert.True(screen.gameObject.activeSelf);
		Assert.InRange(screen.transform.position.y, 1f, 9f);

		HostLoop.RunSeconds(0.6f);
		Assert.False(screen.gameObject.activeSelf);
		Assert.Equal(10f, screen.transform.position.y, 3);

		screen.show();   // a pending hide is killed: the screen stays shown
		screen.hide();
		screen.show();
		// After show, hide, show, the last show wins: 1.1 s later the screen is active and back at
		// y 0.
		HostLoop.RunSeconds(1.1f);
		Assert.True(screen.gameObject.activeSelf);
		Assert.Equal(0f, screen.transform.position.y, 3);
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Facepunch.Steamworks;
using SYMETRO.Social;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Menus, achievements, leaderboards, prompts, scene changes, settings, sound, speech, rate-us and
/// two players, through the game's own scripts wired as their scenes hold them.
/// </summary>
public class MenusTests : GameTest
{
	// Sets a (private, serialized) field as the scene or prefab would hold it.
	static void Set ( object o, string field, object value )
	{
		for ( Type t = o.GetType(); t != null; t = t.BaseType )
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if ( f != null )
			{
				f.SetValue(o, value);
				return;
			}
		}
		throw new MissingFieldException(o.GetType().Name, field);
	}

	static object Get ( object o, string field )
	{
		for ( Type t = o.GetType(); t != null; t = t.BaseType )
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if ( f != null )
				return f.GetValue(o);
		}
		throw new MissingFieldException(o.GetType().Name, field);
	}

	// A component on a new object (under parent), its fields set before it wakes; a prefab stays inactive.
	static T Make<T> ( string name, Transform parent, bool active, params object[] fields ) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if ( parent != null )
			go.transform.SetParent(parent);
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		for ( int i = 0; i < fields.Length; i += 2 )
			Set(c, (string)fields[i], fields[i+1]);
		go.SetActive(active);
		return c;
	}

	static T Make<T> ( params object[] fields ) where T : Component
	{
		return Make<T>(typeof(T).Name, null, true, fields);
	}

	static T Child<T> ( Component parent ) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.SetParent(parent.transform);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	static AchievementDisplay Display ( bool prefab )
	{
		AchievementDisplay d = Make<AchievementDisplay>("display", null, false);
		foreach ( string f in new[] { "nameField", "descriptionField", "progressTextField" } )
			Set(d, f, Child<Text>(d));
		Set(d, "imageField", Child<Image>(d));
		Set(d, "progressBar", Child<Transform>(d));
		d.gameObject.SetActive(!prefab);
		return d;
	}

	static T Ach<T> ( GameObject manager, string name, params object[] fields ) where T : AbstractAchievement
	{
		return Make<T>(name, manager.transform, true, fields.Concat(new object[] { "achievementName", name }).ToArray());
	}

	static VariableSound Sound ()
	{
		return Resources.LoadAll<VariableSound>(string.Empty).First();
	}

	static string Names ( Transform content )
	{
		return string.Join(",", content.GetComponentsInChildren<AchievementDisplay>().Select(d => ((Text)Get(d, "nameField")).text));
	}

	[Fact]
	public void AchievementsCountProgressPopOnceAndListCompletedFirst ()
	{
		GameInformation info = GameInformation.Instance;
		WorldData w1 = info.WorldDataFromIndex(1);
		w1.levelDatas[0].HighestStarsAchieved = 3;
		w1.levelDatas[1].HighestStarsAchieved = 2;
		info.CalculateTotalStars();
		AchievementDisplay popup = Display(false);
		AchievementCanvas canvas = Make<AchievementCanvas>("popSound", Sound(), "achievementDisplay", popup, "achievementAnimator", Make<Animator>());

		GameObject manager = new GameObject("achievements");
		manager.SetActive(false);
		StarCountAchievement stars = Ach<StarCountAchievement>(manager, "stars", "starsNeeded", 5);
		WorldUnlockedAchievement unlock = Ach<WorldUnlockedAchievement>(manager, "unlock", "worldToCheck", info.WorldDataFromIndex(2));
		WorldStarsPerLevelAchievement perLevel = Ach<WorldStarsPerLevelAchievement>(manager, "perLevel", "worldToCheck", w1, "starsNeedPerLevel", 2);
		PlanetDestroyerAchievement destroyer = Ach<PlanetDestroyerAchievement>(manager, "destroyer", "planetsToDestroy", 2);
		FullWorldNoDeathAchievement noDeath = Ach<FullWorldNoDeathAchievement>(manager, "noDeath", "worldToCheck", w1, "deathsAllowed", 0);
		manager.AddComponent<AchievementManager>();
		manager.SetActive(true);
		HostLoop.Frame();

		// Each checks itself once enabled: 5 of 5 stars is complete and pops at once.
		Assert.Equal(5, AchievementManager.Instance.Achievements.Length);
		Assert.Equal(new[] { 5, 5 }, new[] { stars.CurrentAmount, stars.NeededAmount });
		Assert.Equal(1f, stars.Progress);
		Assert.Equal(0f, unlock.Progress);
		Assert.Equal(new[] { 2, 3 }, new[] { perLevel.CurrentAmount, perLevel.NeededAmount });
		Assert.Equal("!stars", ((Text)Get(popup, "nameField")).text);
		Assert.Equal("Collect 5 stars", ((Text)Get(popup, "descriptionField")).text);
		Assert.Equal("Complete", ((Text)Get(popup, "progressTextField")).text);

		destroyer.EnemyPlanetDied();
		Assert.Equal(0.5f, destroyer.Progress);
		destroyer.EnemyPlanetDied();
		FullWorldModeManager.Instance.FullWorldMode = true;
		info.SetLevel(1, 3);
		noDeath.CheckAchievement();
		Assert.Equal(1f, noDeath.Progress);

		// Checked again, or built anew with the same name, a popped one does not pop again.
		stars.CheckAchievement();
		Make<StarCountAchievement>("stars", null, true, "starsNeeded", 5, "achievementName", "stars");
		HostLoop.Frame();
		var queued = (List<AbstractAchievement>)Get(canvas, "achievementsToPop");
		Assert.Equal(new AbstractAchievement[] { destroyer, noDeath }, queued);

		// The screen rechecks all and lists the completed ones first, each group in order.
		GameObject screen = new GameObject("screen");
		screen.SetActive(false);
		DebugMenu menu = screen.AddComponent<DebugMenu>();
		Set(menu, "container", new GameObject("container"));
		Transform content = new GameObject("content").transform;
		Transform heading = new GameObject("heading").transform;
		heading.SetParent(content);
		AchievementScreenConstructor constructor = screen.AddComponent<AchievementScreenConstructor>();
		Set(constructor, "achievementDisplayPrefab", Display(true));
		Set(constructor, "contentTransform", content);
		Set(constructor, "heading", heading);
		screen.SetActive(true);
		menu.ForceOpen();
		Assert.Equal("!stars,!destroyer,!noDeath,!unlock,!perLevel", Names(content));
		Assert.Equal("2/3", ((Text)Get(content.GetComponentsInChildren<AchievementDisplay>().Last(), "progressTextField")).text);
	}
}

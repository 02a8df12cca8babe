using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part (paths, scenes by name, frames) and a player's (keys, clicks, and
/// the goal trigger that physics would send), the main way: world select, level select, level 1-1
/// from its XML, results, level select again. Prints what each screen shows.
/// Argument (optional): the seconds of play before the planet reaches the goal, default 4.
/// </summary>
public static class Program
{
	static int Main ( string[] args )
	{
		float playSeconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 4f;
		Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
		Directory.CreateDirectory(Application.persistentDataPath);
		Console.WriteLine("Save folder: " + Application.persistentDataPath);
		SceneManager.sceneLoaded += Scenes.Build;

		SceneManager.LoadScene("WorldSelect");
		HostLoop.Run(10);
		List<Transform> worlds = ShowWorlds();
		Console.WriteLine("> picks world 1");
		Click(worlds[0]);
		Until("LevelSelect");

		List<Transform> levels = ShowLevels();
		Console.WriteLine("> picks level 1");
		Click(levels[0]);
		Until("WORLD_Dynamic");
		HostLoop.RunSeconds(1.5f);
		Play(playSeconds);
		Until("PostGame");
		HostLoop.RunSeconds(2f);
		ShowResults();

		Console.WriteLine("> back to the levels");
		Scenes.LevelsButton.onClick.Invoke();
		Until("LevelSelect");
		ShowLevels();
		return 0;
	}

	/// <summary>
	/// Pages through the worlds with the stick (right, one page at a time), then back to the first.
	/// </summary>
	static List<Transform> ShowWorlds ()
	{
		List<Transform> worlds = Children(Scenes.Worlds);
		for ( int i = 1; i < worlds.Count; i++ )
		{
			Tilt(-1f);
		}
		Console.WriteLine("== World select");
		for ( int i = 0; i < worlds.Count; i++ )
		{
			if ( i > 0 )
			{
				Tilt(1f);
			}
			string state = worlds[i].GetComponent<WorldButton>() != null ? "open" : "locked";
			Console.WriteLine("  " + Scenes.SelectedWorld.text + " (" + state + "): " + Scenes.StarsRequired.text);
		}
		for ( int i = 1; i < worlds.Count; i++ )
		{
			Tilt(-1f);
		}
		return worlds;
	}

	static List<Transform> ShowLevels ()
	{
		Console.WriteLine("== Level select: " + Scenes.WorldTitle.text);
		List<Transform> levels = Children(Scenes.Levels);
		foreach ( Transform level in levels )
		{
			Text needed = level.GetComponentInChildren<Text>();
			string state = level.GetComponent<LockedByStars>() == null ? "stars " + Stars(level) + "/3"
				: needed != null ? "locked, needs " + needed.text + " stars" : "locked";
			bool selected = EventSystem.current.currentSelectedGameObject == level.gameObject;
			Console.WriteLine("  " + level.name + ": " + state + (selected ? "  <" : string.Empty));
		}
		return levels;
	}

	/// <summary>
	/// Presses the action key at "Ready?", watches the countdown, plays, and at the end sends the
	/// trigger messages physics would send when the planet reaches the end portal.
	/// </summary>
	static void Play ( float seconds )
	{
		LevelData level = GameInformation.Instance.CurrentLevelData;
		string best = Scenes.LevelBest.gameObject.activeInHierarchy ? "  best " + Shown(Scenes.LevelBest) : string.Empty;
		Console.WriteLine("== Level " + level.World + "-" + level.Level + ": " + Scenes.Ready.text + "  " + Scenes.TimeLabel.text + best);
		Console.WriteLine("> presses the action key (space)");
		Input.SetKey("space", true);
		HostLoop.Run(3);
		Input.SetKey("space", false);
		Console.WriteLine("  countdown:" + Watch(Scenes.Ready, () => !Game.instance.gameIsRunning));
		int frames = (int)Math.Round(seconds * 60);
		GameObject planet = UnityEngine.Object.FindObjectOfType<NeedsToGetToGoal>().gameObject;
		Console.WriteLine("  clock:" + Watch(Scenes.TimeLabel, () => frames-- > 0, planet));
		Portal portal = UnityEngine.Object.FindObjectOfType<Portal>();
		Console.WriteLine("> the planet reaches the end portal");
		planet.transform.position = portal.transform.position;
		planet.SendMessage("OnTriggerEnter2D", portal.GetComponent<Collider2D>());
		portal.gameObject.SendMessage("OnTriggerEnter2D", planet.GetComponent<Collider2D>());
	}

	static void ShowResults ()
	{
		Console.WriteLine("== Results: " + Scenes.ResultTitle.text);
		int stars = Scenes.RecentStars.Count(a => a.GetBool("unlock"));
		Console.WriteLine("  time " + Shown(Scenes.RecentTime) + ", stars " + stars + "/3" + (Scenes.NewHighscore.activeSelf ? ", new highscore!" : ""));
		Console.WriteLine("  best time " + (Scenes.BestTime.gameObject.activeSelf ? Shown(Scenes.BestTime) : "(this run)"));
	}

	// ---- the player's hands and eyes

	static void Click ( Component button )
	{
		button.GetComponent<Button>().onClick.Invoke();
	}

	static void Tilt ( float x )
	{
		Input.SetAxis("Horizontal", x);
		HostLoop.Run(3);
		Input.SetAxis("Horizontal", 0f);
		HostLoop.Run(3);
	}

	/// <summary>
	/// Runs frames while the condition holds; gives each text the widget showed, and the planet's
	/// explosion while it is gone (until it respawns).
	/// </summary>
	static string Watch ( Component widget, Func<bool> running, GameObject planet = null )
	{
		string seen = string.Empty;
		while ( running() )
		{
			string shown = planet != null && !planet.activeSelf ? "[the planet explodes and respawns]" : widget is Text t ? t.text : ((TextMesh)widget).text;
			if ( !seen.EndsWith(" " + shown) )
			{
				seen += " " + shown;
			}
			HostLoop.Frame();
		}
		return seen;
	}

	static void Until ( string scene )
	{
		for ( int frame = 0; SceneManager.ActiveSceneName != scene; frame++ )
		{
			if ( frame > 60*30 )
			{
				throw new TimeoutException("The game did not reach " + scene + " (still in " + SceneManager.ActiveSceneName + ")");
			}
			HostLoop.Frame();
		}
		HostLoop.Run(5);
	}

	static List<Transform> Children ( Transform parent )
	{
		return parent.Cast<Transform>().ToList();
	}

	static int Stars ( Transform button )
	{
		return button.GetComponentsInChildren<Image>().Count(i => i.enabled && i.name.StartsWith("Star"));
	}

	static string Shown ( Component display )
	{
		return string.Concat(display.GetComponentsInChildren<Text>().Select(t => t.text));
	}
}

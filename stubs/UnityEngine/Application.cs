// Stand-in for the Unity engine (UnityEngine): Application (paths are settings the host or a test may point elsewhere).
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Application
	{
		static string data, persistent;

		public static bool isPlaying { get { return true; } }

		public static string dataPath
		{
			get { return data ?? Path.Combine(AppContext.BaseDirectory, "Assets"); }
			set { data = value; }
		}

		public static string persistentDataPath
		{
			get
			{
				return persistent ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-save");
			}
			set { persistent = value; }
		}

		public static int targetFrameRate { get; set; } = -1;

		// Set by Quit(); the host ends its run when it sees it.
		public static bool quitRequested { get; internal set; }

		public static void Quit () { quitRequested = true; }

		// No pixels here: an empty file stands for the picture (relative paths go under persistentDataPath).
		public static void CaptureScreenshot ( string filename )
		{
			string path = Path.Combine(persistentDataPath, filename);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, new byte[0]);
		}

		public static AsyncOperation LoadLevelAdditiveAsync ( string levelName )
		{
			return SceneManager.LoadSceneAsync(levelName, LoadSceneMode.Additive);
		}
	}
}

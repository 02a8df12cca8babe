// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes by name; the host builds their objects on sceneLoaded.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public static class SceneManager
	{
		internal const string DontDestroyScene = "DontDestroyOnLoad";

		static readonly List<string> loaded = new List<string>();
		static readonly List<(string name, LoadSceneMode mode, bool unload, AsyncOperation op)> pending = new List<(string, LoadSceneMode, bool, AsyncOperation)>();
		static string building;

		// Raised after a load is carried out; objects its handlers create belong to that scene.
		public static event Action<string, LoadSceneMode> sceneLoaded;

		public static string ActiveSceneName { get; private set; } = "";

		public static IList<string> LoadedScenes { get { return loaded.AsReadOnly(); } }

		internal static string CreationScene { get { return building ?? ActiveSceneName; } }

		// Carried out at the end of the current frame, or at once outside a frame.
		public static void LoadScene ( string sceneName ) { LoadScene(sceneName, LoadSceneMode.Single); }

		public static void LoadScene ( string sceneName, LoadSceneMode mode )
		{
			if ( HostLoop.inFrame ) pending.Add((sceneName, mode, false, null));
			else Load(sceneName, mode);
		}

		// Carried out at the end of this frame (or the next one, when called outside a frame).
		public static AsyncOperation LoadSceneAsync ( string sceneName, LoadSceneMode mode = LoadSceneMode.Single )
		{
			AsyncOperation op = new AsyncOperation();
			pending.Add((sceneName, mode, false, op));
			return op;
		}

		public static AsyncOperation UnloadSceneAsync ( string sceneName )
		{
			AsyncOperation op = new AsyncOperation();
			pending.Add((sceneName, LoadSceneMode.Additive, true, op));
			return op;
		}

		internal static bool RunPending ()
		{
			if ( pending.Count == 0 ) return false;
			var p = pending[0];
			pending.RemoveAt(0);
			if ( p.unload ) Unload(p.name);
			else Load(p.name, p.mode);
			if ( p.op != null ) p.op.isDone = true;
			return true;
		}

		static void Load ( string name, LoadSceneMode mode )
		{
			if ( mode == LoadSceneMode.Single )
			{
				DestroyRoots(s => s != DontDestroyScene);
				loaded.Clear();
				ActiveSceneName = name;
			}
			loaded.Add(name);
			string outer = building;
			building = name;
			try { sceneLoaded?.Invoke(name, mode); }
			catch ( Exception e ) { Debug.LogException(e); }
			finally { building = outer; }
		}

		static void Unload ( string name )
		{
			if ( !loaded.Remove(name) ) return;
			DestroyRoots(s => s == name);
			if ( ActiveSceneName == name ) ActiveSceneName = loaded.Count > 0 ? loaded[0] : "";
		}

		static void DestroyRoots ( Predicate<string> which )
		{
			foreach ( GameObject g in HostLoop.objects.ToArray() )
				if ( !g.destroyed && (object)g.trans.par == null && which(g.scene) ) Object.DestroyImmediate(g);
		}

		internal static void Reset ()
		{
			loaded.Clear();
			pending.Clear();
			building = null;
			ActiveSceneName = "";
			sceneLoaded = null;
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): HostLoop, the stand-in's own call that the host makes to run frames.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class HostLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Behaviour> starting = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static bool inFrame;
		static double fixedTime;

		// One frame: Start, fixed steps, Update, coroutines, LateUpdate, end-of-frame destroys and scene loads.
		public static void Frame ( float deltaTime = 1f / 60f )
		{
			inFrame = true;
			try
			{
				Time.Advance(deltaTime);
				Starts();
				fixedTime += Time.deltaTime;
				float frameDelta = Time.deltaTime;
				while ( Time.fixedDeltaTime > 0 && fixedTime + 1e-6 >= Time.fixedDeltaTime )
				{
					fixedTime -= Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					Send("FixedUpdate");
					foreach ( Coroutine c in coroutines.ToArray() ) c.Tick(true);
					Starts();
				}
				Time.deltaTime = frameDelta;
				Send("Update");
				foreach ( Coroutine c in coroutines.ToArray() ) c.Tick(false);
				Send("LateUpdate");
				do
				{
					while ( pendingDestroy.Count > 0 )
					{
						Object o = pendingDestroy[0];
						pendingDestroy.RemoveAt(0);
						Object.DestroyImmediate(o);
					}
				}
				while ( SceneManager.RunPending() || pendingDestroy.Count > 0 );
			}
			finally
			{
				inFrame = false;
				Input.EndFrame();
			}
		}

		public static void Run ( int frames, float deltaTime = 1f / 60f )
		{
			for ( int i = 0; i < frames; i++ ) Frame(deltaTime);
		}

		// Frames until this much unscaled time has passed.
		public static void RunSeconds ( float seconds, float deltaTime = 1f / 60f )
		{
			for ( double t = 0; t + 1e-6 < seconds; t += deltaTime ) Frame(deltaTime);
		}

		// Start runs once, before a behaviour's first Update or FixedUpdate, when it is enabled and active.
		static void Starts ()
		{
			for ( bool any = true; any; )
			{
				any = false;
				foreach ( Behaviour b in starting.ToArray() )
				{
					if ( b.started || !b.isActiveAndEnabled ) continue;
					b.started = true;
					starting.Remove(b);
					any = true;
					object r = Messages.Send(b, "Start");
					if ( r is System.Collections.IEnumerator e && b is MonoBehaviour m && m.isActiveAndEnabled ) m.StartCoroutine(e);
				}
			}
		}

		static void Send ( string message )
		{
			foreach ( Behaviour b in behaviours.ToArray() )
				if ( b.started && b.isActiveAndEnabled ) Messages.Send(b, message);
		}

		// Everything goes (DontDestroyOnLoad objects too): an empty engine for the next run.
		public static void Reset ()
		{
			inFrame = false;
			pendingDestroy.Clear();
			for ( int round = 0; round < 10 && objects.Count > 0; round++ )
			{
				foreach ( GameObject g in objects.ToArray() )
				{
					if ( !g.destroyed && (object)g.trans.par == null ) Object.DestroyImmediate(g);
				}
			}
			foreach ( GameObject g in objects.ToArray() ) g.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			starting.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			fixedTime = 0;
			SceneManager.Reset();
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
			Random.Reset();
			Application.quitRequested = false;
		}
	}
}

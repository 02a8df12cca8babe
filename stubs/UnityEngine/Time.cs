// Stand-in for the Unity engine (UnityEngine): Time (advanced by HostLoop.Frame) and Debug (to standard error).
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static double time_, unscaled_;

		public static float deltaTime { get; internal set; }

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float time { get { return (float)time_; } }

		public static float timeScale { get; set; } = 1f;

		public static float unscaledDeltaTime { get; internal set; }

		public static float unscaledTime { get { return (float)unscaled_; } }


		public static int frameCount { get; internal set; }

		internal static void Advance ( float dt )
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time_ += deltaTime;
			unscaled_ += dt;
		}

		internal static void Reset ()
		{
			time_ = unscaled_ = 0;
			deltaTime = unscaledDeltaTime = 0;
			fixedDeltaTime = 0.02f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public static class Debug
	{
		public static void Log ( object message ) { Console.Error.WriteLine(message); }

		public static void LogWarning ( object message ) { Console.Error.WriteLine("Warning: " + message); }

		public static void LogError ( object message ) { Console.Error.WriteLine("Error: " + message); }

		public static void LogException ( Exception exception ) { Console.Error.WriteLine("Exception: " + exception); }
	}
}

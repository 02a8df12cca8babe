// Stand-in for the Unity engine (UnityEngine): Screen and Resolution.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;
	}

	public static class Screen
	{
		static readonly Resolution[] modes =
		{
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1600, height = 900, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 },
			new Resolution { width = 2560, height = 1440, refreshRate = 60 },
		};

		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen { get; set; } = true;
		static int refresh = 60;

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height, refreshRate = refresh }; }
		}

		public static Resolution[] resolutions
		{
			get { return (Resolution[])modes.Clone(); }
		}

		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate = 60)
		{
			width = w;
			height = h;
			fullScreen = full;
			refresh = preferredRefreshRate;
		}
	}
}

// Stand-in for the VSSHARE screenshot-sharing plug-in: notes each request instead of sharing.
using System.Collections.Generic;

namespace TalroDor.SharingSystem
{
	public class VSSHARE
	{
		// Requests in order ("TakeScreenShot", "OpenScreenshotButton: " and the text to share, "HideScreenshotIcon").
		public static readonly List<string> Requests = new List<string>();

		public static void DOTakeScreenShot() { Requests.Add( "TakeScreenShot" ); }

		public static void DOOpenScreenshotButton( string shareText ) { Requests.Add( "OpenScreenshotButton: " + shareText ); }

		public static void DOHideScreenshotIcon() { Requests.Add( "HideScreenshotIcon" ); }
	}
}

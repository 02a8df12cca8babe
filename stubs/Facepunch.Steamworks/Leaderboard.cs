// Stand-in for Facepunch.Steamworks (Steam API wrapper): only the leaderboard request types and entries.
namespace Facepunch.Steamworks
{
	public class Leaderboard
	{
		public enum RequestType
		{
			Global,
			GlobalAroundUser,
			Friends
		}

		public struct Entry
		{
			public ulong SteamId;
			public int Score;
			public int GlobalRank;
			public string Name;
		}
	}
}

// Stand-in for the SYMETRO.Social sign-in and leaderboard service: a local board store, signed in only by setting.
using System;
using System.Collections.Generic;
using Facepunch.Steamworks;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace SYMETRO.Social
{
	public class SocialAccess
	{
		public static SocialAccess Instance { get; private set; } = new SocialAccess();

		// Host/tests: a service with no scores, signed in by the setting again.
		public static void Reset()
		{
			Instance = new SocialAccess();
			signedIn = null;
		}

		private static bool? signedIn;

		// Set by the host/tests; else the environment variable GAME_SIGNED_IN=1 signs in.
		public static bool SignedIn
		{
			get { return signedIn ?? Environment.GetEnvironmentVariable( "GAME_SIGNED_IN" ) == "1"; }
			set { signedIn = value; }
		}

		// Player name shown on the boards for the local user.
		public static string UserName = "Player";

		// Board id -> entries (one per user, its best score).
		private readonly Dictionary<string, List<Leaderboard.Entry>> boards = new Dictionary<string, List<Leaderboard.Entry>>();

		public void ShowLeaderboards()
		{
			Debug.Log( "[Social] ShowLeaderboards" );
		}

		public void ShowAchievements()
		{
			Debug.Log( "[Social] ShowAchievements" );
		}

		// Keeps the score when signed in; scores are times, so the lower one is the user's best.
		public void ReportScore( long score, string board, Action<bool> callback )
		{
			if ( SignedIn )
			{
				List<Leaderboard.Entry> entries;
				if ( !boards.TryGetValue( board, out entries ) )
					boards[board] = entries = new List<Leaderboard.Entry>();
				ulong id = ulong.Parse( SocialPlatformFactory.Instance.localUser.id );
				int old = entries.FindIndex( e => e.SteamId == id );
				if ( old < 0 || entries[old].Score > score )
				{
					if ( old >= 0 )
						entries.RemoveAt( old );
					entries.Add( new Leaderboard.Entry { SteamId = id, Score = (int)score, Name = UserName } );
				}
			}
			if ( callback != null )
				callback( SignedIn );
		}

		// Hands the board's entries, lowest score first, to the InternalLeaderboard in the scene.
		public void ShowLeaderboard( string id )
		{
			InternalLeaderboard view = UnityEngine.Object.FindObjectOfType<InternalLeaderboard>();
			List<Leaderboard.Entry> entries;
			if ( !SignedIn || view == null )
				return;
			entries = boards.TryGetValue( id ?? "", out entries ) ? new List<Leaderboard.Entry>( entries ) : new List<Leaderboard.Entry>();
			entries.Sort( ( a, b ) => a.Score.CompareTo( b.Score ) );
			Leaderboard.Entry[] ranked = entries.ToArray();
			for ( int i = 0; i < ranked.Length; i++ )
				ranked[i].GlobalRank = i + 1;
			view.CreateGUI( ranked );
		}
	}

	public class SocialPlatformFactory
	{
		public static ISocialPlatform Instance { get; } = new LocalPlatform();

		private class LocalPlatform : ISocialPlatform
		{
			public ILocalUser localUser { get; } = new LocalUser();
		}

		private class LocalUser : ILocalUser
		{
			public string id { get { return "1"; } }
		}
	}
}

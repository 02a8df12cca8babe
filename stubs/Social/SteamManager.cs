// Stand-in for the Steam social platform component of the SYMETRO.Social service: the leaderboard filter and the local user.
using Facepunch.Steamworks;
using SYMETRO.Social;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SteamManager : MonoBehaviour, ISocialPlatform
{
	public Leaderboard.RequestType CurrentRequestType { get; set; }

	public ILocalUser localUser { get { return SocialPlatformFactory.Instance.localUser; } }
}

// Stand-in for the Steam social platform component of the SYMETRO.Social service: the leaderboard filter and the local user;
// while present it is the active social platform.
using Facepunch.Steamworks;
using SYMETRO.Social;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SteamManager : MonoBehaviour, ISocialPlatform
{
	public Leaderboard.RequestType CurrentRequestType { get; set; }

	public ILocalUser localUser { get { return SocialPlatformFactory.Instance.localUser; } }

	void Awake()
	{
		Social.Active = this;
	}

	void OnDestroy()
	{
		if ( (object)Social.Active == this )
			Social.Active = null;
	}
}

/*
 * Destroys its GameObject in Start when SocialAccess reports no sign-in.
 */
using UnityEngine;
using SYMETRO.Social;

public class DestroyIfNotSignedIn : MonoBehaviour {
	void Start () {
		if(!SocialAccess.SignedIn) {
			Destroy(gameObject);
		}
	}
}

// Stand-in for the ad and app-store service, not the real one: each call prints one line naming what
// would open. No rewarded video is ready unless a test sets VideoReady; showing one stands for a
// watched video and grants its reward.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public bool VideoReady;// Set by tests only

	public void ShowAds ()
	{
		Debug.Log ("Ad: interstitial");
	}

	public void MoreApps ()
	{
		Debug.Log ("Store: more apps");
	}

	public void RateUs ()
	{
		Debug.Log ("Store: rate us");
	}

	public void PrivacyPolicy ()
	{
		Debug.Log ("Browser: privacy policy");
	}

	public bool isRewardedVideoAvailable ()
	{
		return VideoReady;
	}

	public void showRewardedVideo ()
	{
		Debug.Log ("Ad: rewarded video watched");
		FindObjectOfType<GameManager> ().UserReward ();
	}
}

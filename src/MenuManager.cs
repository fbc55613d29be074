/*
 * Handles the main menu. Escape, which is the Android back button, opens the quit popup with an
 * ad, Play fades to level selection, and the other buttons are passed on to AdsManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class MenuManager : MonoBehaviour
{

	void Update ()
	{// If User pressed The backbutton Then Exit The application
		if (Input.GetKeyDown (KeyCode.Escape)) {
			FindObjectOfType<PopUpManager> ().displayApplicationQuitPopup ();
			FindObjectOfType<AdsManager> ().ShowAds ();
			FindObjectOfType<SoundController> ().ButtonSoundClip ();
		}
	}

	public void PlayButtonPressed ()
	{
		Initiate.Fade ("SelectLevel", Color.black, 10f);// Loading SelectLevel Scene With Fading Effect
		FindObjectOfType<SoundController> ().ButtonSoundClip ();
	}

	public void MoreButtonPressed ()
	{
		FindObjectOfType<AdsManager>().MoreApps ();

	}

	public void RateUsButtonPressed ()
	{

		FindObjectOfType<AdsManager>().RateUs ();
	}

	public void PrivacyButtonPressed ()
	{

		FindObjectOfType<AdsManager>().PrivacyPolicy();
	}
}

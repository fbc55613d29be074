/*
 * Shows which levels are unlocked and starts the chosen one, using PlayerPrefs flags named "Level"
 * + number + "Locked", where 0 means unlocked; Escape fades back to the main menu and shows an ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectLevelManager : MonoBehaviour
{
	[SerializeField]
	GameObject[] LockIcon;
	void Start()
	{
		for(int i = 0; i< LockIcon.Length; i++)
		{
			Debug.Log(i);

			// Icons are zero-based and levels one-based, so LockIcon[0] reads Level1Locked; a
			// missing key returns 0, so that level's lock icon is hidden.
			if (PlayerPrefs.GetInt("Level" + (i+1) + "Locked") == 0){
				LockIcon[i].SetActive(false);
				
				}
		}
	}
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Initiate.Fade("MainMenu", Color.black, 10.0f);
            FindObjectOfType<AdsManager>().ShowAds();
        }
    }
    public void LevelButtonPressed(int CurrentLevel)
	{
		// A locked level only plays the button sound and loads nothing.
		if (PlayerPrefs.GetInt("Level" + CurrentLevel + "Locked") == 0) { 
		// Saved to disk before the fade so the choice persists into the next scene.
		PlayerPrefs.SetInt("CurrentLevel", CurrentLevel);
		PlayerPrefs.Save();
		Initiate.Fade("Loading", Color.black, 10.0f);
				FindObjectOfType<AdsManager>().ShowAds();
		}
		FindObjectOfType<SoundController>().ButtonSoundClip();
	}
}

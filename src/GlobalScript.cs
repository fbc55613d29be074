using UnityEngine;

/// <summary>
/// Kept across scenes. A second copy, created when its scene loads again, destroys itself in Awake.
/// </summary>
public class GlobalScript : MonoBehaviour
{
	private static GlobalScript instance;
	// Singleton
	private void Awake ()
	{
		if (instance) {
			DestroyImmediate (gameObject);
		} else {
			DontDestroyOnLoad (gameObject);
			instance = this;
		}
	}

	private void Start ()
	{
		// The marker key makes this seeding run only on first launch. It unlocks level 1 and locks
		// levels 2-6, where 1 means locked.
		if (!PlayerPrefs.HasKey ("settingDone0001")) {
			PlayerPrefs.SetInt ("settingDone0001", 11111 );
			PlayerPrefs.Save ();

			PlayerPrefs.SetInt ("Level1Locked", 0);
			PlayerPrefs.SetInt ("Level2Locked", 1);
			PlayerPrefs.SetInt ("Level3Locked", 1);
			PlayerPrefs.SetInt ("Level4Locked", 1);
			PlayerPrefs.SetInt ("Level5Locked", 1);
			PlayerPrefs.SetInt ("Level6Locked", 1);
			PlayerPrefs.SetInt ("TotalEarning", 0);
			PlayerPrefs.Save ();
		}
		
		DontDestroyOnLoad (gameObject);// If Loading a Scene Then Loaded Object wound be removed if we are not initially use the DontDestroyOnLoad Function
	}

	void OnDestroy ()
	{
		if (instance == this) {
			instance = null;
		}
	}

}

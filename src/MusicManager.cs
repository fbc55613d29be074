using UnityEngine;

/// <summary>
/// On the "BG_Sound" object, beside the music's AudioSource.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public void pauseMusic ()
	{
		GetComponent<AudioSource> ().Pause ();
	}

	public void resumeMusic ()
	{
		GetComponent<AudioSource> ().UnPause ();
	}
}

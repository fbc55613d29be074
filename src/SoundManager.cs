/*
 * Plays one-shot effects by SOUND_NAME through the AudioSource on the same object, picking the
 * clip at the enum value's index; share holds the last instance to wake.
 */
using UnityEngine;

public enum SOUND_NAME { Shoot, GoalKeeper_Catch, Ball_Hit_Goal, Ball_Hit_Goal_Extra, Crowd_Goal, Crowd_Out }

public class SoundManager : MonoBehaviour
{
	public static SoundManager share;
	[SerializeField]
	private AudioClip[] SoundClip;// One clip per SOUND_NAME, in its order

	private void Awake ()
	{
		share = this;
	}

	public void playSoundSFX (SOUND_NAME sound)
	{
		GetComponent<AudioSource> ().PlayOneShot (SoundClip [(int)sound]);
	}
}

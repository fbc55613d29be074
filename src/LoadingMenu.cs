/*
 * Spins the loading bar every frame and fades to MainMenu after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingMenu : MonoBehaviour
{
	[SerializeField]
	private Transform LoadingBar;
	private IEnumerator Start ()
	{
		yield return new WaitForSeconds (3f);
		Initiate.Fade("MainMenu",Color.black,10f);
	}

	private void Update ()
	{
		LoadingBar.Rotate (0, 0, -5f);
	}
}

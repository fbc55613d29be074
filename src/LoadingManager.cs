/*
 * Waits two seconds, then loads KickScene in the background without switching to it. Once loading
 * reaches 0.9 it waits one more second and lets the scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
	[SerializeField]
	private Transform LoadingBar;
	private AsyncOperation GoTonextScene;// Based on Current time performence,Asynchronously Load Scene
	private IEnumerator Start ()
	{
		yield return new WaitForSeconds (2f);
		GoTonextScene = SceneManager.LoadSceneAsync ("KickScene");// load KickScene
		GoTonextScene.allowSceneActivation = false;
		while (!GoTonextScene.isDone) {
			// With activation held back, Unity stops loading at 0.9 progress.
			if (GoTonextScene.progress == 0.9f) {
				yield return new WaitForSeconds (1f);
				GoTonextScene.allowSceneActivation = true;// Manual Action;  GoToNextScene.allowSceneActivation=bool value;
			}
			yield return null;
		}
	}

	private void Update ()
	{
		LoadingBar.Rotate (0, 0, -5f);
	}
}

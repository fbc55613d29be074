// Stand-in for the scene-fade asset, not the asset itself: loads the scene on a later frame, as
// SceneManager.LoadScene does, without a fade.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Initiate
{
	public static void Fade (string scene, Color colour, float speed)
	{
		SceneManager.LoadScene (scene);
	}
}

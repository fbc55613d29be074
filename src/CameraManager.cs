using UnityEngine;

/// <summary>
/// On the object named "CameraManager". Keeps the camera at its offset from the ball.
/// </summary>
public class CameraManager : MonoBehaviour
{
	[SerializeField]
	private Transform MainCamera;
	[SerializeField]
	private Vector3 Offset;// Camera position relative to the ball

	public void reset ()
	{
		MainCamera.position = FindObjectOfType<Kick> ().transform.position + Offset;
	}
}

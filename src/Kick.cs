using UnityEngine;

/// <summary>
/// On the ball. A swipe shoots it straight at the goal line: no physics.
/// </summary>
public class Kick : MonoBehaviour
{
	public static event System.Action EventShoot;
	[SerializeField]
	private float AimFactor;// Goal line metres per swipe pixel
	private Vector3 PressPosition;
	private bool Ready;// Ready for one shot

	private void Start ()
	{// First ball, at the level's first spawn point
		LevelManager level = FindObjectOfType<LevelManager> ();
		Vector3 spawn = level.BallSpawnPoints [level.CurrentLevel - 1].GetChild (0).position;
		reset (spawn.x, spawn.z);
		GameObject.Find ("CameraManager").GetComponent<CameraManager> ().reset ();
	}

	public void reset (float x, float z)
	{
		transform.position = new Vector3 (x, 0, z);
		Ready = true;
		FindObjectOfType<GameManager> ().ResetBall ();
		FindObjectOfType<GameManager> ().GoalKeeperBodyVisibility ();
	}

	private void Update ()
	{
		// The press is recorded even while no shot is ready; a release during that time is
		// dropped.
		if (Input.GetMouseButtonDown (0)) {
			PressPosition = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp (0) && Ready) {// Swipe x aims sideways from the ball, swipe y aims up
			// For example, a ball at x -1 with a swipe of (100, 150) and AimFactor 0.01 aims at x
			// 0, y 1.5.
			Vector3 point = transform.position + (Input.mousePosition - PressPosition) * AimFactor;
			// Ready is cleared before determine, because determine may call reset, which sets it
			// again.
			Ready = false;
			FindObjectOfType<GameManager> ().Shoot ();
			EventShoot?.Invoke ();
			FindObjectOfType<GoalDetermine> ().determine (point);
		}
	}
}

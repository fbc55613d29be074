using UnityEngine;

/// <summary>
/// On the keeper. A hidden keeper is not found by FindObjectOfType, so it saves nothing.
/// </summary>
public class GoalKeeper : MonoBehaviour
{
	public static event System.Action EventBallHitGK;

	public bool catchBall (Vector3 point)
	{// A ball within the keeper's reach of its x is caught
		if (Mathf.Abs (point.x - transform.position.x) > GoalKeeperLevel.share.Reach) {
			return false;
		}
		EventBallHitGK?.Invoke ();
		return true;
	}
}

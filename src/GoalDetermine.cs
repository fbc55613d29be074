using UnityEngine;

public enum Area { None, Normal, Corner }// None: no goal; Corner: a top corner

public delegate void GoalEvent (bool isGoal, Area area);

/// <summary>
/// On the goal, whose position is the middle of the goal line.
/// </summary>
public class GoalDetermine : MonoBehaviour
{
	public static event GoalEvent EventFinishShoot;
	[SerializeField]
	private float Width;
	[SerializeField]
	private float Height;
	[SerializeField]
	private float CornerSize;

	public void determine (Vector3 point)
	{// Decides the shot from where it meets the goal line
		// x is the distance from the goal's centre, to either side; y is the height above the goal
		// line.
		float x = Mathf.Abs (point.x - transform.position.x);
		float y = point.y - transform.position.y;
		Area area = Area.None;
		if (x <= Width / 2 && y >= 0 && y <= Height) {// Inside the mouth
			GoalKeeper keeper = FindObjectOfType<GoalKeeper> ();
			if (!keeper || !keeper.catchBall (point)) {
				// A corner is within CornerSize of a top corner: with a width of 7.32, a height of
				// 2.44 and a size of 1, that means x from 2.66 to 3.66 and y at least 1.44.
				area = (Width / 2 - x <= CornerSize && Height - y <= CornerSize) ? Area.Corner : Area.Normal;
			}
		}
		EventFinishShoot?.Invoke (area != Area.None, area);
		GameManager game = FindObjectOfType<GameManager> ();
		// The goal is counted before LevelFinished is read, so the goal that finishes a level
		// places no further ball.
		if (area != Area.None) {
			game.Goal ();
		}
		if (game.LevelFinished) {
			return;
		}
		if (game.Chances [game.CurrentLevel - 1] > 0) {// Next ball at the spawn point of the goal count
			LevelManager level = game.GetComponent<LevelManager> ();
			// The child index is the number of goals so far; GetChild throws once that reaches the
			// number of spawn points.
			Vector3 spawn = level.BallSpawnPoints [level.CurrentLevel - 1].GetChild (game.TargetAchieved).position;
			FindObjectOfType<Kick> ().reset (spawn.x, spawn.z);
			GameObject.Find ("CameraManager").GetComponent<CameraManager> ().reset ();
		} else {
			game.GetAnotherChancePanel ();
		}
	}
}

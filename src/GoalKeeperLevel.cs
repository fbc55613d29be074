using UnityEngine;

public class GoalKeeperLevel : MonoBehaviour
{
	public static GoalKeeperLevel share;
	[SerializeField]
	private float[] LevelReach;// Keeper reach of each setting, 1 to 8
	public float Reach;// Current keeper reach, 0 until a setting is applied

	private void Awake ()
	{
		share = this;
	}

	public void setLevel (int level)
	{
		// The level is 1-based; 0 or a value above the array length throws.
		Reach = LevelReach [level - 1];
	}
}

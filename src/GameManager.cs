using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Every per-level array here is indexed by CurrentLevel - 1, so level 1 reads index 0.
/// </summary>
public class GameManager : MonoBehaviour
{

	public int CurrentLevel;// Current Level Identifier
	public int[] Chances; // Each Level Total Chances
	[SerializeField]
	private GameObject[] GoalKeeperBody;
	public int[] TargetPoint;// Each Level TargetPoint
	public int TargetAchieved;
	[SerializeField]
	private int ChanceAtcurrentTime;// Chance Start Amount(only For Check)
	[SerializeField]
	private Slider GoalScale;
	[SerializeField]
	private Text GoalText;
	[SerializeField]
	private Text TotalGoalText;
	[SerializeField]
	private GameObject GoalShow;
	[SerializeField]
	private AudioClip CrowdCheering;// Crowd soundEffect when player gain a goal
	public AudioClip CrowdOut;// Crowd soundEffect when player missed goal
	[SerializeField]
	private Text LevelText;
	[SerializeField]
	private Text ChancesLeftText;
	[SerializeField]
	private Text EarningText;
	[SerializeField]
	private int Earning;
	public bool LevelFinished;
	[SerializeField]
	private GameObject ExtraChancePanel;
	private int OldEarning;



	private void Awake ()
	{
		// CurrentLevel must be from 1 to the array lengths, since every array read uses
		// CurrentLevel - 1. It is set in Awake, so LevelManager.Start can copy it.
		CurrentLevel = PlayerPrefs.GetInt ("CurrentLevel");// Get User CurrentLevel
		TotalGoalText.text = TargetPoint [CurrentLevel - 1].ToString ("00");
	}
	// Use this for initialization
	private void Start ()
	{
        ChancesLeftText.text = Chances [CurrentLevel - 1].ToString ("00");
		LevelText.text = CurrentLevel.ToString ("00");
		Earning = PlayerPrefs.GetInt ("TotalEarning");
		EarningText.text = Earning.ToString () + " $";
	}

	/// <summary>
	/// For levels 1-5, the keeper bodies are hidden when the goals scored so far match a listed
	/// count, and shown otherwise. Other levels leave them as they are.
	/// </summary>
	public void GoalKeeperBodyVisibility ()
	{// Checking if Current TargetAchieved is Equal To Following Number, if then Then GoalKeeper Body Active Is Off
		switch (CurrentLevel) {
		case 1:
			if (TargetAchieved == 0 || TargetAchieved == 4 || TargetAchieved == 5 || TargetAchieved == 7 || TargetAchieved == 9) {
				foreach (GameObject body in GoalKeeperBody) {
					body.SetActive (false);
				}
			} else {
				foreach (GameObject body in GoalKeeperBody) {
					body.SetActive (true);
				}
			}
			break;
		case 2:
			if (TargetAchieved == 1 || TargetAchieved == 4 || TargetAchieved == 7 || TargetAchieved == 8 || TargetAchieved == 9) {
				foreach (GameObject body in GoalKeeperBody) {
					body.SetActive (false);
				}
			} else {
				foreach (GameObject body in GoalKeeperBody) {
					body.SetActive (true);
				}
			}
			break;
		case 3:
			if (TargetAchieved == 9) {
				foreach (GameObject body in GoalKeeperBody) {
					body.SetActive (false);
				}
			} else {
				foreach (GameObject body in GoalKeeperBody) {
					body.SetActive (true);
				}
			}
			break;
		case 4:
			if (TargetAchieved == 4) {
				foreach (GameObject body in GoalKeeperBody) {
					body.SetActive (false);
				}
			} else {
				foreach (GameObject body in GoalKeeperBody) {
					body.SetActive (true);
				}
			}
			break;
		case 5:
			if (TargetAchieved == 6 || TargetAchieved == 7 || TargetAchieved == 9) {
				foreach (GameObject body in GoalKeeperBody) {
					body.SetActive (false);
				}
			} else {
				foreach (GameObject body in GoalKeeperBody) {
					body.SetActive (true);
				}
			}
			break;
		default:
			break;
		}
	}

	public void ResetBall ()
	{// Ball Reset
		// Snapshot of the remaining chances. Shoot only spends a chance while the count still
		// equals this snapshot. With 5 chances, the first Shoot leaves 4, and a second Shoot
		// before the next reset does nothing.
		ChanceAtcurrentTime = Chances [CurrentLevel - 1];
		GetComponent<LevelManager> ().ActiveLevelHurdle ();
	}

	public void Shoot ()
	{// Run after ball kick
		if (Chances [CurrentLevel - 1] == ChanceAtcurrentTime) {
			Chances [CurrentLevel - 1]--;
			ChancesLeftText.text = Chances [CurrentLevel - 1].ToString ("00");
		}
	}

	public void Goal ()
	{// Run after a goal Complete
		TargetAchieved++;
		// Float division gives a 0-1 slider fill. For example, 3 of 10 goals gives 0.3.
		GoalScale.value = (float)TargetAchieved / TargetPoint [CurrentLevel - 1];
		GoalText.text = TargetAchieved.ToString ("00");
		GoalShow.GetComponent<Animation> ().Play ();// Animation Texts(Goal)
		GetComponent<AudioSource> ().clip = CrowdCheering;// Crowd sound
		GetComponent<AudioSource> ().Play ();
		// Equality means completion fires once, on the goal that reaches the target.
		if (TargetPoint [CurrentLevel - 1] == TargetAchieved) {// Check the necessary Target is Achieved of not
			LevelFinished = true;
			// Called by name on LevelManager after 2 s, so renaming LevelComplete there breaks
			// this.
			GetComponent<LevelManager> ().Invoke ("LevelComplete", 2f);// LevelComplete Function
		}
		EarningIncreament ();
	}

	private void EarningIncreament ()
	{
        OldEarning = Earning;
		// The reward grows with the level: level 3 adds 45 per goal. It is saved at once so it
		// outlasts the session.
		Earning += 15 * CurrentLevel;// Earn Increament in each goal in gameplay
		PlayerPrefs.SetInt ("TotalEarning", Earning);// Save the info in PlayerPrefs
		PlayerPrefs.Save ();
		// After 0.5 s, the shown money counts up by 1 each tick. At level 3, 45 steps at 0.05/3 s
		// take about 0.75 s.
		InvokeRepeating ("IncreamentProcess", .5f, 0.05f / CurrentLevel);// EarningIncreaement visibility(UI Increemental)
	}

	private void IncreamentProcess ()
	{
		// Counting only goes up and stops at Earning, so OldEarning must not start above Earning.
		if (OldEarning != Earning) {
			OldEarning += 1;
			EarningText.text = OldEarning.ToString () + " $";
		} else {
			CancelInvoke ("IncreamentProcess");
		}
	}

	/// <summary>
	/// Under the panel's first child, child 0 is the ad offer and child 1 is the paid offer. Only
	/// the one matching ad availability is switched on.
	/// </summary>
	public void GetAnotherChancePanel ()
	{// When Player Missed Ball
		ExtraChancePanel.SetActive (true);
		if (FindObjectOfType<AdsManager> ().isRewardedVideoAvailable ()) {
			ExtraChancePanel.transform.GetChild (0).transform.GetChild (0).gameObject.SetActive (true);
			ExtraChancePanel.transform.GetChild (0).transform.GetChild (1).gameObject.SetActive (false);
		} else {
			ExtraChancePanel.transform .GetChild (0).transform.GetChild (1).gameObject.SetActive (true);
			ExtraChancePanel.transform.GetChild (0).transform.GetChild (0).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 0 declines and fails the level. 1 buys extra tries with a rewarded video if one is ready,
	/// else with 100 money if the player has it. Other values do nothing.
	/// </summary>
	public void ExtraChanceInput (int UserAnswer)
	{// Checking the User Input
		switch (UserAnswer) {
		case 0:
			
			GetComponent<LevelManager> ().LevelFailed ();
			ExtraChancePanel.SetActive (false);
			break;
		case 1:
			if (FindObjectOfType<AdsManager> ().isRewardedVideoAvailable ()) {// Rewarded Video Playing
				FindObjectOfType<AdsManager> ().showRewardedVideo ();
			} else if (Earning >= 100) {
				Earning -= 100;
				OldEarning = Earning;// Stops a count-up still running from the last goal
				PlayerPrefs.SetInt ("TotalEarning", Earning);
				PlayerPrefs.Save ();
				UserReward ();
			}
			break;

		}
	}

	public void UserReward ()
	{
		// Adds three chances, then puts the ball back at the spawn point child indexed by goals
		// scored.
		Chances [CurrentLevel - 1] += 3;

		FindObjectOfType<Kick> ().reset (FindObjectOfType<LevelManager> ().BallSpawnPoints [FindObjectOfType<LevelManager> ().CurrentLevel - 1].transform.GetChild (FindObjectOfType<GameManager> ().TargetAchieved).position.x, FindObjectOfType<LevelManager> ().BallSpawnPoints [FindObjectOfType<LevelManager> ().CurrentLevel - 1].transform.GetChild (FindObjectOfType<GameManager> ().TargetAchieved).position.z);
		GameObject.Find ("CameraManager").GetComponent<CameraManager> ().reset ();
		ChancesLeftText.text = Chances [CurrentLevel - 1].ToString ("00");
		ExtraChancePanel.SetActive (false);
		EarningText.text = Earning.ToString () + " $";
	}





}

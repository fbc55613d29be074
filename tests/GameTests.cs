/*
 * Plays the game through Program.Command just as typed commands would, capturing all console
 * output and checking scene names, active objects, texts and saved prefs. xUnit makes a new
 * GameTests instance for each test, so each test launches on a fresh temp prefs file and passes
 * the splash, starting in the main menu with seeded progress. Objects, time and prefs all live in
 * static engine state, which is why the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test launches the game with a fresh prefs file and plays the example's typed commands.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Collects console output; Play clears it first, so each call returns only what its own
	/// commands printed.
	/// </summary>
	private StringWriter output = new StringWriter ();

	public GameTests () => Launch ();

	private string Play (params string[] commands)
	{// Answers what the commands printed
		output.GetStringBuilder ().Clear ();
		Console.SetOut (output);
		foreach (string command in commands)
			Program.Command (command);
		return output.ToString ();
	}

	private void Launch (string prefs = null)
	{// Through the splash to the main menu
		// GetTempFileName creates an empty file, so the first launch reads no stored keys.
		Program.Launch (prefs ?? Path.GetTempFileName ());
		// 155 frames: the 3 s splash spinner plus the frame the scene load needs.
		Play ("wait 3.1");
	}

	private string ToLevel (int level, string countDown = "wait 3")
	{// From the main menu into the level, 0.16 s into the scene before the count down wait
		// Unlocks the level directly in prefs, so any level can be entered without playing the
		// ones before it.
		PlayerPrefs.SetInt ("Level" + level + "Locked", 0);
		// The 0.1 s wait lets the SelectLevel load take effect before its button is clicked, and
		// 3.2 s covers the Loading spinner.
		return Play ("click MenuManager.PlayButtonPressed", "wait 0.1", "click SelectLevelManager.LevelButtonPressed " + level, "wait 3.2", countDown);
	}

	/// <summary>
	/// Escape on the level select returns to the main menu, which loads it again.
	/// </summary>
	private void BackToMenu () => Play ("click MenuManager.PlayButtonPressed", "wait 0.1", "key Escape", "wait 0.1");

	private void SpinsThenOpens (string scene, string next)
	{// Both spinners wait 3 s in all
		Play ("wait 2.9");
		// After 2.9 s the old scene is still active and its bar has turned to a negative z angle.
		Assert.True (Scene == scene && GameObject.Find ("LoadingBar").transform.eulerAngles.z < 0);
		Play ("wait 0.2");
		Assert.Equal (next, Scene);
	}

	private static string Scene => SceneManager.GetActiveScene ().name;

	/// <summary>
	/// Object's implicit bool turns a null result, which covers inactive or absent objects, into
	/// false.
	/// </summary>
	private static bool Active (string name) => GameObject.Find (name);

	private static string Text (params string[] names) => string.Join (" ", names.Select (n => GameObject.Find (n).GetComponent<Text> ().text));

	private static string Sprite () => GameObject.Find ("CountDownImage").GetComponent<Image> ().sprite.name;

	private static Vector3 Position (string name) => GameObject.Find (name).transform.position;

	private string Shoot (float x, float y)
	{// Swipes the ball to that point of the goal line
		// With AimFactor 0.01 the swipe is 100 times the offset from the ball: a ball at x -1
		// aiming at x 0, y 1 gives "swipe 100 100".
		return Play ($"swipe {(x - Position ("Ball").x) * 100} {y * 100}");
	}

	private string Score (bool corner = false)
	{// Aims at the side away from the keeper
		// A hidden keeper, or one right of centre, sends the shot to negative x, so the aim lies
		// on the side away from the keeper.
		float side = !Active ("GoalKeeper") || Position ("GoalKeeper").x > 0 ? -1 : 1;
		// 3.5 m out and 2.2 m up leaves 0.16 m to the post and 0.24 m to the bar, inside the 1 m
		// corner; 3 m out at 1 m up is 1.44 m below the bar, a normal goal.
		return Shoot (side * (corner ? 3.5f : 3), corner ? 2.2f : 1);
	}

	[Fact]
	public void FirstLaunchSeedsProgressOnceAndKeepsOneGlobalCopy ()
	{
		string prefs = Path.GetTempFileName ();
		Launch (prefs);
		// The first launch unlocks only level 1 and starts with no earnings.
		Assert.Equal (new[] { 0, 1, 1, 1, 1, 1, 0 }, new[] { "Level1Locked", "Level2Locked", "Level3Locked", "Level4Locked", "Level5Locked", "Level6Locked", "TotalEarning" }.Select (PlayerPrefs.GetInt));
		GlobalScript global = Object.FindObjectOfType<GlobalScript> ();
		BackToMenu ();
		Assert.Same (global, Object.FindObjectOfType<GlobalScript> ());
		// One GlobalScript and one SoundController remain after the return to the menu, with no
		// second copies.
		Assert.Equal (2, Host.Objects.Count (o => o.name == "GlobalScript" || o.name == "SoundController"));
		PlayerPrefs.SetInt ("Level2Locked", 0);
		PlayerPrefs.Save ();
		// A relaunch on the saved file keeps the stored unlock instead of seeding again.
		Launch (prefs);
		Assert.Equal (0, PlayerPrefs.GetInt ("Level2Locked"));
	}

	[Fact]
	public void SplashSpinsThenOpensMainMenu ()
	{
		Program.Launch (Path.GetTempFileName ());
		SpinsThenOpens ("Splash", "MainMenu");
	}

	[Fact]
	public void MainMenuButtonsReachTheirTargets ()
	{
		// Escape on the main menu shows an interstitial and the quit popup.
		Assert.Equal ("Ad: interstitial\nPlay Button\n", Play ("key Escape"));
		Assert.True (Active ("QuitPopup"));
		Assert.Equal ("Store: more apps\nStore: rate us\nBrowser: privacy policy\n",
			Play ("click MenuManager.MoreButtonPressed", "click MenuManager.RateUsButtonPressed", "click MenuManager.PrivacyButtonPressed"));
		Assert.Contains ("Play Button", Play ("click MenuManager.PlayButtonPressed", "wait 0.1"));
		Assert.Equal ("SelectLevel", Scene);
	}

	[Fact]
	public void RatingPromptAfterFiveMinutesOnPanelsAndNeverWithNeverRate ()
	{
		Assert.False (Active ("RatingPopup"));
		ToLevel (1);
		// Twelve downward swipes aim 1 m below the goal line and use up level 1's 12 chances;
		// declining the extra chance fails the level.
		Play (Enumerable.Repeat ("swipe 0 -100", 12).Append ("click GameManager.ExtraChanceInput 0").Append ("wait 0.1").ToArray ());
		Assert.True (Active ("LevelFailedPanel") && Active ("RatingPopup"));
		// Whether the prompt shows depends on the time since oldDateTime: 4 minutes is too soon,
		// and 5 is enough.
		PlayerPrefs.SetString ("oldDateTime", DateTime.Now.AddMinutes (-4).ToString ());
		Play ("click LevelManager.MenuButtonPressed", "wait 0.1");
		Assert.False (Active ("RatingPopup"));
		PlayerPrefs.SetString ("oldDateTime", DateTime.Now.AddMinutes (-5).ToString ());
		BackToMenu ();
		Assert.True (Active ("RatingPopup"));
		PlayerPrefs.SetInt ("NeverRate", 1);
		PlayerPrefs.SetString ("oldDateTime", DateTime.Now.AddMinutes (-5).ToString ());
		BackToMenu ();
		Assert.False (Active ("RatingPopup"));
	}

	[Fact]
	public void LevelSelectOpensOnlyUnlockedLevels ()
	{
		Play ("click MenuManager.PlayButtonPressed", "wait 0.1");
		// On first launch only level 1's lock icon is hidden.
		Assert.Equal ("LockIcon2 LockIcon3 LockIcon4 LockIcon5 LockIcon6", string.Join (" ", Host.Objects.Select (o => o.name).Where (n => n.StartsWith ("LockIcon"))));
		Assert.Equal ("Play Button\n", Play ("click SelectLevelManager.LevelButtonPressed 2", "wait 0.1"));
		Assert.Equal ("SelectLevel", Scene);
		Assert.Contains ("Ad: interstitial", Play ("key Escape", "wait 0.1"));
		Assert.Equal ("MainMenu", Scene);
		Play ("click MenuManager.PlayButtonPressed", "wait 0.1");
		Assert.Contains ("Ad: interstitial", Play ("click SelectLevelManager.LevelButtonPressed 1", "wait 0.1"));
		Assert.Equal ("Loading", Scene);
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentLevel"));
	}

	[Fact]
	public void LoadingSpinsThenOpensKickSceneWhenReady ()
	{
		Play ("click MenuManager.PlayButtonPressed", "wait 0.1", "click SelectLevelManager.LevelButtonPressed 1");
		SpinsThenOpens ("Loading", "KickScene");
	}

	[Fact]
	public void LevelStartShowsItsDataCountsDownAndSetsTheKeeper ()
	{
		PlayerPrefs.SetInt ("TotalEarning", 30);
		// Entering the level plays the music, starts the count down animation and pauses the music
		// again.
		Assert.EndsWith ("Play Music\nAnimation CountDownpanel\nPause Music\n", ToLevel (4, "wait 0"));
		Assert.False (Active ("MainCanvas"));
		Assert.Equal (0, GoalKeeperLevel.share.Reach);
		Assert.Equal ("3", Sprite ());
		Play ("wait 1");
		Assert.True (Sprite () == "2" && GoalKeeperLevel.share.Reach == 0.6f);// Level 4 uses keeper setting 2
		Play ("wait 1");
		Assert.Equal ("1", Sprite ());
		Assert.Contains ("Play Whistle", Play ("wait 1"));
		// For level 4, 10 goals to make and 13 chances are the fourth entries of TargetPoint and
		// Chances.
		Assert.Equal ("04 10 13 30 $", Text ("LevelText", "TotalGoalText", "ChancesLeftText", "EarningText"));
		Assert.True (Active ("TimerText") && !Active ("InfiniteTimeSymbol"));
		Assert.StartsWith ("Grass", GameObject.Find ("Floor").GetComponent<Renderer> ().material.name);
	}

	[Fact]
	public void KickScoresMissesOrIsSavedThenPlacesTheNextBall ()
	{
		ToLevel (1, "wait 4");
		Assert.True (Active ("InfiniteTimeSymbol") && !Active ("GoalKeeper"));// Level 1 hides the keeper at 0 goals
		Assert.Equal ("PlayOneShot Shoot\nPlayOneShot Ball_Hit_Goal\nPlayOneShot Crowd_Goal\nAnimation GoalShow\nPlay CrowdCheering\n", Shoot (0, 1));
		Assert.Equal ("11", Text ("ChancesLeftText"));
		// After the first goal the next ball sits at spawn point 1, x -1, and the camera sits at
		// its (0, 1.5, -3) offset from the ball.
		Assert.True (Position ("Ball") == new Vector3 (-1, 0, -11) && Position ("Main Camera") == new Vector3 (-1, 1.5f, -14));
		Assert.Equal ("Hurdle1_1", Host.Objects.Single (o => o.name.StartsWith ("Hurdle")).name);
		Assert.Contains ("PlayOneShot GoalKeeper_Catch\nPlayOneShot Crowd_Out", Shoot (Position ("GoalKeeper").x, 1));
		// 2.5 m is above the 2.44 m bar, so the shot misses with no goal sound.
		Assert.Equal ("PlayOneShot Shoot\nPlayOneShot Crowd_Out\n", Shoot (0, 2.5f));
		// Three shots so far: one goal, and 12 - 3 = 9 chances left.
		Assert.Equal ("01 09", Text ("GoalText", "ChancesLeftText"));
	}

	[Fact]
	public void GoalsCountEarnAndCompleteTheLevel ()
	{
		ToLevel (1, "wait 4");
		Score ();
		Score ();
		Assert.Contains ("Ball_Hit_Goal_Extra", Score (true));
		// 3 of 10 goals fills the goal scale to 0.3.
		Assert.Equal (0.3f, GameObject.Find ("GoalScale").GetComponent<Slider> ().value);
		Assert.Equal (45, PlayerPrefs.GetInt ("TotalEarning"));
		Play ("wait 3");
		Assert.Equal ("03 45 $", Text ("GoalText", "EarningText"));
		for (int goal = 4; goal <= 10; goal++)
			Score ();
		Assert.False (Active ("LevelCompletePanel"));
		Assert.Contains ("UnPause Music", Play ("wait 2.1"));
		Assert.True (Active ("LevelCompletePanel"));
		Assert.Contains ("Ad: interstitial", Play ("wait 1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Level2Locked"));
	}

	[Fact]
	public void OutOfChancesOffersMoreOrFails ()
	{
		PlayerPrefs.SetInt ("TotalEarning", 150);
		ToLevel (1, "wait 4");
		Play (Enumerable.Repeat ("swipe 0 -100", 11).ToArray ());
		Score ();// The last chance scores, and its money is still counting up
		// With 150 earned and no video ready, only the paid offer shows.
		Assert.True (Active ("PaidOffer") && !Active ("VideoOffer"));
		Assert.Equal ("", Play ("swipe 0 -100"));// The ball is not back yet
		Play ("click GameManager.ExtraChanceInput 1", "wait 2");
		Assert.True (!Active ("ExtraChancePanel") && Position ("Ball") == new Vector3 (-1, 0, -11));
		Assert.Equal ("03 65 $", Text ("ChancesLeftText", "EarningText"));
		Assert.Equal (65, PlayerPrefs.GetInt ("TotalEarning"));
		Object.FindObjectOfType<AdsManager> ().VideoReady = true;
		Play ("swipe 0 -100", "swipe 0 -100", "swipe 0 -100");
		Assert.True (Active ("VideoOffer"));
		Assert.Contains ("Ad: rewarded video watched", Play ("click GameManager.ExtraChanceInput 1"));
		Play ("swipe 0 -100");
		Assert.Equal ("02", Text ("ChancesLeftText"));
		Play ("swipe 0 -100", "swipe 0 -100");
		Object.FindObjectOfType<AdsManager> ().VideoReady = false;
		Play ("click GameManager.ExtraChanceInput 1");// 65 is not enough
		Assert.True (Active ("ExtraChancePanel") && Text ("ChancesLeftText", "EarningText") == "00 65 $");
		string failed = Play ("click GameManager.ExtraChanceInput 0", "wait 1");
		Assert.True (Active ("LevelFailedPanel") && !Active ("ExtraChancePanel"));
		Assert.Equal ("Play CrowdOut\nUnPause Music\nAd: interstitial\n", failed);
	}

	[Fact]
	public void TimerCountsDownThenFailsTheLevel ()
	{
		ToLevel (2);
		Assert.Equal ("0:56", Text ("TimerText"));
		Play ("wait 55");
		Assert.Equal ("0:01", Text ("TimerText"));
		Assert.False (Active ("LevelFailedPanel"));
		Play ("wait 2");
		Assert.True (Active ("LevelFailedPanel"));
		Play ("click LevelManager.ReplayButtonPressed", "wait 3.2", "wait 52");
		for (int goal = 1; goal <= 10; goal++)
			Score ();
		Play ("wait 10");// Completed with a few seconds left
		Assert.True (Active ("LevelCompletePanel") && !Active ("LevelFailedPanel"));
	}

	[Fact]
	public void LevelButtonsPauseResumeAndOpenLevels ()
	{
		ToLevel (2, "wait 0.1");
		Assert.Equal ("UnPause Music\nAd: interstitial\nPlay Button\n", Play ("click LevelManager.PausedButtonPressed"));
		string timer = Text ("TimerText");
		Play ("wait 2");
		// Pausing sets timeScale to 0, so scaled time holds both the timer and the count down
		// sprite.
		Assert.True (Time.timeScale == 0 && Active ("PausePanel") && Text ("TimerText") == timer);
		Assert.Equal ("3", Sprite ());
		Assert.Equal ("Pause Music\nPlay Button\n", Play ("click LevelManager.ResumeButtonPressed"));
		Assert.False (Active ("PausePanel"));
		Assert.Equal ("Store: more apps\n", Play ("click LevelManager.MoreButtonPressed"));
		Play ("click LevelManager.NextButtonPressed", "wait 3.2");
		// Next moves from level 2 to 3, and Replay stays on level 3.
		Assert.Equal (3, Object.FindObjectOfType<GameManager> ().CurrentLevel);
		Play ("click LevelManager.ReplayButtonPressed", "wait 3.2");
		Assert.Equal (3, Object.FindObjectOfType<GameManager> ().CurrentLevel);
		Play ("click LevelManager.MenuButtonPressed", "wait 0.1");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void KeeperMovesToAndFroBetweenItsPoints ()
	{
		ToLevel (2);
		// 300 frames of 0.02 s give six seconds of keeper motion.
		float[] x = new float[300];
		for (int i = 0; i < x.Length; i++) {
			Play ("wait 0.02");
			x [i] = Position ("GoalKeeper").x;
		}
		// An exact match works because MoveTowards lands exactly on its target; the turn is a
		// frame at -2.5 between two higher ones.
		int turn = Array.IndexOf (x, -2.5f);
		Assert.True (turn > 0 && x [turn + 1] > x [turn] && x [turn - 1] > x [turn]);
		Assert.Equal (2.5f, x.Max ());
	}
}

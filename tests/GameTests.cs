using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test launches the game with a fresh prefs file and plays the example's typed commands.
/// </summary>
public class GameTests
{
	private StringWriter output = new StringWriter ();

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
		Program.Launch (prefs ?? Path.GetTempFileName ());
		Play ("wait 3.1");
	}

	private string ToLevel (int level, string countDown = "wait 3")
	{// From the main menu into the level, 0.16 s into the scene before the count down wait
		PlayerPrefs.SetInt ("Level" + level + "Locked", 0);
		return Play ("click MenuManager.PlayButtonPressed", "wait 0.1", "click SelectLevelManager.LevelButtonPressed " + level, "wait 3.2", countDown);
	}

	private static string Scene => SceneManager.GetActiveScene ().name;

	private static bool Active (string name) => GameObject.Find (name);

	private static string Text (string name) => GameObject.Find (name).GetComponent<Text> ().text;

	private static Vector3 Position (string name) => GameObject.Find (name).transform.position;

	private string Shoot (float x, float y)
	{// Swipes the ball to that point of the goal line
		return Play ($"swipe {(x - Position ("Ball").x) * 100} {y * 100}");
	}

	private string Score (bool corner = false)
	{// Aims at the side away from the keeper
		float side = !Active ("GoalKeeper") || Position ("GoalKeeper").x > 0 ? -1 : 1;
		return Shoot (side * (corner ? 3.5f : 3), corner ? 2.2f : 1);
	}

	[Fact]
	public void FirstLaunchSeedsProgressOnceAndKeepsOneGlobalCopy ()
	{
		string prefs = Path.GetTempFileName ();
		Launch (prefs);
		Assert.Equal (new[] { 0, 1, 1, 1, 1, 1, 0 }, new[] { "Level1Locked", "Level2Locked", "Level3Locked", "Level4Locked", "Level5Locked", "Level6Locked", "TotalEarning" }.Select (PlayerPrefs.GetInt));
		GlobalScript global = UnityEngine.Object.FindObjectOfType<GlobalScript> ();
		Play ("click MenuManager.PlayButtonPressed", "wait 0.1", "key Escape", "wait 0.1");
		Assert.Equal ("MainMenu", Scene);
		Assert.Same (global, UnityEngine.Object.FindObjectOfType<GlobalScript> ());
		Assert.Equal (2, Host.Objects.Count (o => o.name == "GlobalScript" || o.name == "SoundController"));
		PlayerPrefs.SetInt ("Level2Locked", 0);
		PlayerPrefs.Save ();
		Launch (prefs);
		Assert.Equal (0, PlayerPrefs.GetInt ("Level2Locked"));
	}

	[Fact]
	public void SplashSpinsThenOpensMainMenu ()
	{
		Program.Launch (Path.GetTempFileName ());
		Play ("wait 2.9");
		Assert.Equal ("Splash", Scene);
		Assert.True (GameObject.Find ("LoadingBar").transform.eulerAngles.z < 0);
		Play ("wait 0.2");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void MainMenuButtonsReachTheirTargets ()
	{
		Launch ();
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
		Launch ();
		Assert.False (Active ("RatingPopup"));
		ToLevel (1);
		Play (Enumerable.Repeat ("swipe 0 -100", 12).Append ("click GameManager.ExtraChanceInput 0").Append ("wait 0.1").ToArray ());
		Assert.True (Active ("LevelFailedPanel") && Active ("RatingPopup"));
		PlayerPrefs.SetString ("oldDateTime", DateTime.Now.AddMinutes (-4).ToString ());
		Play ("click LevelManager.MenuButtonPressed", "wait 0.1");
		Assert.False (Active ("RatingPopup"));
		PlayerPrefs.SetString ("oldDateTime", DateTime.Now.AddMinutes (-5).ToString ());
		Play ("click MenuManager.PlayButtonPressed", "wait 0.1", "key Escape", "wait 0.1");
		Assert.True (Active ("RatingPopup"));
		PlayerPrefs.SetInt ("NeverRate", 1);
		PlayerPrefs.SetString ("oldDateTime", DateTime.Now.AddMinutes (-5).ToString ());
		Play ("click MenuManager.PlayButtonPressed", "wait 0.1", "key Escape", "wait 0.1");
		Assert.False (Active ("RatingPopup"));
	}

	[Fact]
	public void LevelSelectOpensOnlyUnlockedLevels ()
	{
		Launch ();
		Play ("click MenuManager.PlayButtonPressed", "wait 0.1");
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
		Launch ();
		Play ("click MenuManager.PlayButtonPressed", "wait 0.1", "click SelectLevelManager.LevelButtonPressed 1", "wait 0.02", "wait 2.95");
		Assert.Equal ("Loading", Scene);
		Assert.True (GameObject.Find ("LoadingBar").transform.eulerAngles.z < 0);
		Play ("wait 0.1");
		Assert.Equal ("KickScene", Scene);
	}

	[Fact]
	public void LevelStartShowsItsDataCountsDownAndSetsTheKeeper ()
	{
		Launch ();
		PlayerPrefs.SetInt ("TotalEarning", 30);
		Assert.EndsWith ("Play Music\nAnimation CountDownpanel\nPause Music\n", ToLevel (4, "wait 0"));
		Assert.False (Active ("MainCanvas"));
		Assert.Equal (0, GoalKeeperLevel.share.Reach);
		string[] sprites = new[] { "wait 1", "wait 1", "wait 1" }.Select (w => GameObject.Find ("CountDownImage").GetComponent<Image> ().sprite.name + Play (w)).ToArray ();
		Assert.Equal (new[] { "3", "2", "1" }, sprites.Select (s => s.Substring (0, 1)));
		Assert.Contains ("Play Whistle", sprites [2]);
		Assert.Equal (0.6f, GoalKeeperLevel.share.Reach);// Level 4 uses keeper setting 2
		Assert.Equal ("04 10 13 30 $", string.Join (" ", new[] { "LevelText", "TotalGoalText", "ChancesLeftText", "EarningText" }.Select (Text)));
		Assert.True (Active ("TimerText") && !Active ("InfiniteTimeSymbol"));
		Assert.StartsWith ("Grass", GameObject.Find ("Floor").GetComponent<Renderer> ().material.name);
	}

	[Fact]
	public void KickScoresMissesOrIsSavedThenPlacesTheNextBall ()
	{
		Launch ();
		ToLevel (1, "wait 4");
		Assert.True (Active ("InfiniteTimeSymbol") && !Active ("GoalKeeper"));// Level 1 hides the keeper at 0 goals
		Assert.Equal ("PlayOneShot Shoot\nPlayOneShot Ball_Hit_Goal\nPlayOneShot Crowd_Goal\nAnimation GoalShow\nPlay CrowdCheering\n", Shoot (0, 1));
		Assert.Equal ("11", Text ("ChancesLeftText"));
		Assert.True (Position ("Ball") == new Vector3 (-1, 0, -11) && Position ("Main Camera") == new Vector3 (-1, 1.5f, -14));
		Assert.Equal ("Hurdle1_1", Host.Objects.Single (o => o.name.StartsWith ("Hurdle")).name);
		Assert.Contains ("PlayOneShot GoalKeeper_Catch\nPlayOneShot Crowd_Out", Shoot (Position ("GoalKeeper").x, 1));
		Assert.Equal ("PlayOneShot Shoot\nPlayOneShot Crowd_Out\n", Shoot (0, 2.5f));
		Assert.Equal ("01 09", Text ("GoalText") + " " + Text ("ChancesLeftText"));
	}

	[Fact]
	public void GoalsCountEarnAndCompleteTheLevel ()
	{
		Launch ();
		ToLevel (1, "wait 4");
		Score ();
		Score ();
		Assert.Contains ("Ball_Hit_Goal_Extra", Score (true));
		Assert.Equal (0.3f, GameObject.Find ("GoalScale").GetComponent<Slider> ().value);
		Assert.Equal (45, PlayerPrefs.GetInt ("TotalEarning"));
		Play ("wait 3");
		Assert.Equal ("03 45 $", Text ("GoalText") + " " + Text ("EarningText"));
		for (int goal = 4; goal <= 10; goal++)
			Score ();
		Assert.False (Active ("LevelCompletePanel"));
		string complete = Play ("wait 2.1");
		Assert.True (Active ("LevelCompletePanel") && complete.Contains ("UnPause Music"));
		Assert.Contains ("Ad: interstitial", Play ("wait 1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Level2Locked"));
	}

	[Fact]
	public void OutOfChancesOffersMoreOrFails ()
	{
		Launch ();
		PlayerPrefs.SetInt ("TotalEarning", 150);
		ToLevel (1, "wait 4");
		Play (Enumerable.Repeat ("swipe 0 -100", 12).ToArray ());
		Assert.True (Active ("PaidOffer") && !Active ("VideoOffer"));
		Assert.Equal ("", Play ("swipe 0 -100"));// The ball is not back yet
		Play ("click GameManager.ExtraChanceInput 1");
		Assert.True (!Active ("ExtraChancePanel") && Position ("Ball") == new Vector3 (-2, 0, -11));
		Assert.Equal ("03 50 $", Text ("ChancesLeftText") + " " + Text ("EarningText"));
		UnityEngine.Object.FindObjectOfType<AdsManager> ().VideoReady = true;
		Play ("swipe 0 -100", "swipe 0 -100", "swipe 0 -100");
		Assert.True (Active ("VideoOffer"));
		Assert.Contains ("Ad: rewarded video watched", Play ("click GameManager.ExtraChanceInput 1"));
		Play ("swipe 0 -100");
		Assert.Equal ("02", Text ("ChancesLeftText"));
		Play ("swipe 0 -100", "swipe 0 -100");
		string failed = Play ("click GameManager.ExtraChanceInput 0", "wait 1");
		Assert.True (Active ("LevelFailedPanel") && !Active ("ExtraChancePanel"));
		Assert.Equal ("Play CrowdOut\nUnPause Music\nAd: interstitial\n", failed);
	}

	[Fact]
	public void TimerCountsDownThenFailsTheLevel ()
	{
		Launch ();
		ToLevel (2);
		Assert.Equal ("0:56", Text ("TimerText"));
		Play ("wait 55");
		Assert.Equal ("0:01", Text ("TimerText"));
		Assert.False (Active ("LevelFailedPanel"));
		Play ("wait 2");
		Assert.True (Active ("LevelFailedPanel"));
	}

	[Fact]
	public void LevelButtonsPauseResumeAndOpenLevels ()
	{
		Launch ();
		ToLevel (2, "wait 0.1");
		Assert.Equal ("UnPause Music\nAd: interstitial\nPlay Button\n", Play ("click LevelManager.PausedButtonPressed"));
		string timer = Text ("TimerText");
		Play ("wait 2");
		Assert.True (Time.timeScale == 0 && Active ("PausePanel") && Text ("TimerText") == timer);
		Assert.Equal ("3", GameObject.Find ("CountDownImage").GetComponent<Image> ().sprite.name);
		Assert.Equal ("Pause Music\nPlay Button\n", Play ("click LevelManager.ResumeButtonPressed"));
		Assert.False (Active ("PausePanel"));
		Assert.Equal ("Store: more apps\n", Play ("click LevelManager.MoreButtonPressed"));
		Play ("click LevelManager.NextButtonPressed", "wait 3.2");
		Assert.Equal (3, UnityEngine.Object.FindObjectOfType<GameManager> ().CurrentLevel);
		Play ("click LevelManager.ReplayButtonPressed", "wait 0.1");
		Assert.Equal ("Loading", Scene);
		Play ("wait 3.1");
		Assert.Equal (3, UnityEngine.Object.FindObjectOfType<GameManager> ().CurrentLevel);
		Play ("click LevelManager.MenuButtonPressed", "wait 0.1");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void KeeperMovesToAndFroBetweenItsPoints ()
	{
		Launch ();
		ToLevel (2);
		float[] x = new float[300];
		for (int i = 0; i < x.Length; i++) {
			Play ("wait 0.02");
			x [i] = Position ("GoalKeeper").x;
		}
		int turn = Array.IndexOf (x, -2.5f);
		Assert.True (turn > 0 && x [turn + 1] > x [turn] && x [turn - 1] > x [turn]);
		Assert.Equal (2.5f, x.Max ());
	}
}

/*
 * Runs one level of play on the same object as GameManager, reading the level number from it and
 * sharing its AudioSource. Start gives the goalkeeper and floor a random look and starts a
 * three-second countdown before the main canvas appears. If the level has a time limit, it counts
 * down every frame until the target is reached or time runs out. It then shows the complete or
 * failed panel, unlocks the next level in PlayerPrefs, and handles the pause and navigation
 * buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public int CurrentLevel;
    [SerializeField]
    private Transform[] LevelContainer;
    public Transform[] BallSpawnPoints;
    [SerializeField]
    private GameObject LevelCompletePanel;
    [SerializeField]
    private GameObject LevelFailedPanel;
    [SerializeField]
    private GameObject PausePanel;
    [SerializeField]
    private float[] LevelTime;
    [SerializeField]
    private GameObject InfiniteTimeSymbol;
    [SerializeField]
    private Text TimerText;
    [SerializeField]
    private Material GoalKeeperMaterial;
    [SerializeField]
    private Texture[] GoalKeeperTexture;
    [SerializeField]
    private Renderer Floor;
    [SerializeField]
    private Material[] FloorMaterial;
    [SerializeField]
    private GameObject CountDownpanel;
    [SerializeField]
    private GameObject MainCanvas;
    [SerializeField]
    private Image CountDownImage;
    [SerializeField]
    private Sprite[] CountDownSprite;
    /// <summary>
    /// Set in Start from LevelTime and cleared once time runs out, so the time-out branch runs only
    /// once.
    /// </summary>
    private bool LimitedTime;//Time Limited or Not




    /// <summary>
    /// Each of the first three CountDownSprite entries is shown for one second, and the panel
    /// animation is replayed each time, so the array needs at least three sprites.
    /// </summary>
    private IEnumerator GameCountDown()
    {// At The Start of the Game, CountDown
        CountDownpanel.SetActive(true);
        CountDownImage.sprite = CountDownSprite[0];
        CountDownpanel.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(1f);
        CountDownImage.sprite = CountDownSprite[1];
        CountDownpanel.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(1f);
        CountDownImage.sprite = CountDownSprite[2];
        CountDownpanel.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(1f);
        CountDownpanel.SetActive(false);
        MainCanvas.SetActive(true);
        FindObjectOfType<SoundController>().Whistle();//Whistle Sound after Count

    }

    /// <summary>
    /// The int overload of Random.Range leaves out its upper bound, so any index from 0 to Length -
    /// 1 can be picked. An empty array makes the lookup throw.
    /// </summary>
    private void ChangingEnv()
    {// Randomly Changing the Environment
        // This sets the texture on the material asset itself, so every renderer sharing
        // GoalKeeperMaterial changes with it.
        GoalKeeperMaterial.mainTexture = GoalKeeperTexture[Random.Range(0, GoalKeeperTexture.Length)];
        Floor.material = FloorMaterial[Random.Range(0, FloorMaterial.Length)];
    }

    private void Start()
    {
        // GameManager.Awake has already read the level from PlayerPrefs, because Awake runs before
        // any Start. Levels are 1-based, so arrays are indexed with CurrentLevel - 1.
        CurrentLevel = GetComponent<GameManager>().CurrentLevel;
        Invoke("SetGoalKeeperLevel", 1f);
        // A LevelTime of 0 means the level has no time limit.
        if (LevelTime[CurrentLevel - 1] == 0) {
            InfiniteTimeSymbol.SetActive(true);
            LimitedTime = false;
        } else {
            TimerText.gameObject.SetActive(true);
            LimitedTime = true;
        }
        ChangingEnv();
        StartCoroutine(GameCountDown());
        FindObjectOfType<MusicManager>().pauseMusic();
    }

    private void SetGoalKeeperLevel()
    {
        // Levels 1, 2, 6, 7 and 8 pass their own number, while levels 3, 4 and 5 reuse goalkeeper
        // levels 1, 2 and 3. Any other level leaves the goalkeeper unchanged.
        switch (CurrentLevel) {
            case 1:
                GoalKeeperLevel.share.setLevel(CurrentLevel);
                break;
            case 2:
                GoalKeeperLevel.share.setLevel(CurrentLevel);
                break;
            case 3:
                GoalKeeperLevel.share.setLevel(1);
                break;
            case 4:
                GoalKeeperLevel.share.setLevel(2);
                break;
            case 5:
                GoalKeeperLevel.share.setLevel(3);
                break;
            case 6:
                GoalKeeperLevel.share.setLevel(CurrentLevel);
                break;
            case 7:
                GoalKeeperLevel.share.setLevel(CurrentLevel);
                break;
            case 8:
                GoalKeeperLevel.share.setLevel(CurrentLevel);
                break;
            default:
                break;
        }
        
    }

    void Update()
    {
        TimeManager();//Running Time
    }

    private void TimeManager()
    {
        // Stops once GameManager.Goal sets LevelFinished on the last goal, so the clock freezes
        // while the completion panel is pending.
        if (LimitedTime && !GetComponent<GameManager>().LevelFinished) {
            // Counts down until the target is reached, while at least 1 s is left. For example,
            // 75.4 s shows "1:15". Below 1 s the level fails.
            if (LevelTime[CurrentLevel - 1] >= 1) {
                // The remaining time is kept in the LevelTime array itself. For example, 75.4 s
                // gives a floor of 1 minute and a floor of 15 seconds.
                LevelTime[CurrentLevel - 1] -= Time.deltaTime;
                string minutes = Mathf.Floor(LevelTime[CurrentLevel - 1] / 60).ToString("0");
                string seconds = Mathf.Floor(LevelTime[CurrentLevel - 1] % 60).ToString("00");
                TimerText.text = minutes + ":" + seconds;
            } else {
                // Clamping to 0 and clearing LimitedTime keeps this branch from running on later
                // frames, so LevelFailed is scheduled only once.
                LevelTime[CurrentLevel - 1] = 0;
                LimitedTime = false;
                Invoke("LevelFailed", 1f);//If Time Out Level Failed
            }
        }
    }	

    /// <summary>
    /// Called through Invoke from GameManager.Goal two seconds after the final goal.
    /// </summary>
    public void LevelComplete()
    {// For Calling the Level Complete Function
        LevelCompletePanel.SetActive(true);
        LevelFailedPanel.SetActive(false);
        Invoke("ShowAds", 1f);//Ads After Complete
        // Needs an active object named BG_Sound with an AudioSource in the scene.
        GameObject.Find("BG_Sound").GetComponent<AudioSource>().volume = 0.2f;
        // Only keys Level1Locked to Level6Locked exist, so completing level 6 unlocks nothing. For
        // example, finishing level 3 writes Level4Locked = 0.
        if (CurrentLevel < 6) {//Each Level Key Set
            PlayerPrefs.SetInt("Level" + (CurrentLevel + 1) + "Locked", 0);
            PlayerPrefs.Save();
        }
        FindObjectOfType<MusicManager>().resumeMusic();
    }
    public void LevelFailed()
    {
        LevelFailedPanel.SetActive(true);
        GetComponent<AudioSource>().clip = GetComponent<GameManager>().CrowdOut;//Crowd Sound This time it's booing
        GetComponent<AudioSource>().Play();
        FindObjectOfType<MusicManager>().resumeMusic();
        Invoke("ShowAds", 1f);
    }
    public void ActiveLevelHurdle()
    {// Hurdle's On DeActive except current Active
        // Hides every hurdle in this level's container, then shows the child at index
        // TargetAchieved, so each goal brings up the next hurdle. For example, after two goals the
        // third child is shown. The container must have more children than the goals scored before
        // the level ends.
        foreach (Transform hurdle in LevelContainer [CurrentLevel - 1].transform) {
            hurdle.gameObject.SetActive(false);
        }
        LevelContainer [CurrentLevel - 1].GetChild (GetComponent<GameManager>().TargetAchieved).gameObject.SetActive(true);
    }

    //All The Button Event From Here
    public void PausedButtonPressed()
    {
        // A time scale of 0 also makes Time.deltaTime 0, which freezes the level timer. Music
        // plays while paused and stops again on resume.
        Time.timeScale = 0;
        PausePanel.SetActive(true);
        FindObjectOfType<MusicManager>().resumeMusic();
        FindObjectOfType<AdsManager>().ShowAds();
        FindObjectOfType<SoundController>().ButtonSoundClip();

    }
    public void ResumeButtonPressed()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);
        FindObjectOfType<MusicManager>().pauseMusic();
        FindObjectOfType<SoundController>().ButtonSoundClip();

    }
    public void NextButtonPressed()
    {
        // Time is set back to normal before leaving, so a paused time scale does not carry into
        // the next scene.
        Time.timeScale = 1;
        // The Loading scene loads KickScene, where GameManager.Awake reads this key. Replay leaves
        // the key alone, so the same level loads again.
        PlayerPrefs.SetInt("CurrentLevel", CurrentLevel + 1);
        PlayerPrefs.Save();
        Initiate.Fade("Loading", Color.black, 10f);//With Fading Effect Loading  
        FindObjectOfType<MusicManager>().resumeMusic();
        FindObjectOfType<SoundController>().ButtonSoundClip();

    }
    public void ReplayButtonPressed()
    {
        Time.timeScale = 1;
        Initiate.Fade("Loading", Color.black, 10f);//With Fading Effect Loading
        FindObjectOfType<MusicManager>().resumeMusic();
        FindObjectOfType<SoundController>().ButtonSoundClip();

    }
    public void MenuButtonPressed()
    {
        Time.timeScale = 1;
        Initiate.Fade("MainMenu", Color.black, 10f);//With Fading Effect Loading
        FindObjectOfType<MusicManager>().resumeMusic();
        FindObjectOfType<SoundController>().ButtonSoundClip();
    }
    public void MoreButtonPressed()
    {
        FindObjectOfType<AdsManager>().MoreApps();
    }
    /// <summary>
    /// Called by name through Invoke so the ad appears after a delay.
    /// </summary>
    private void ShowAds()
    {
        FindObjectOfType<AdsManager>().ShowAds();
    }

}

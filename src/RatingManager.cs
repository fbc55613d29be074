/*
 * Shows the rating popup when a scene starts, using PlayerPrefs to store an opt-out flag and the
 * time of the last prompt. Level complete and failed scenes always prompt, while the menu prompts
 * only once five minutes have passed.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RatingManager : MonoBehaviour
{
    public int MenuSceneIndex;
    public int LevelCompleteSceneIndex;
    public int LevelFailedSceneIndex;

    void Awake()
    {
    }

    void Start()
    {
        // Any nonzero NeverRate disables prompting, and an unset key reads as 0.
        if (PlayerPrefs.GetInt("NeverRate") == 0)
        {
            // On first run the current time is stored, so the menu waits five minutes before its
            // first prompt.
            if (PlayerPrefs.GetInt("GettingFirstInstance") == 0)
            {
                PlayerPrefs.SetString("oldDateTime", DateTime.Now.ToString());
                PlayerPrefs.SetInt("GettingFirstInstance", 1);
                PlayerPrefs.Save();
            }

            var oldDateTime = Convert.ToDateTime(PlayerPrefs.GetString("oldDateTime"));
            var date = DateTime.Now;
            var span = date - oldDateTime;

            if (SceneManager.GetActiveScene().buildIndex == LevelCompleteSceneIndex ||
                SceneManager.GetActiveScene().buildIndex == LevelFailedSceneIndex)
            {
                FindObjectOfType<PopUpManager>().showRatingPopup();
                // Resetting the stored time restarts the menu's five-minute wait.
                PlayerPrefs.SetString("oldDateTime", date.ToString());
            }
            else if (SceneManager.GetActiveScene().buildIndex == MenuSceneIndex && span.TotalMinutes >= 5)
            {
                FindObjectOfType<PopUpManager>().showRatingPopup();
                PlayerPrefs.SetString("oldDateTime", date.ToString());
            }
        }
    }
}

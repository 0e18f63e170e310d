using GameAnalyticsSDK;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Runs one level's countdown, score and end-of-level result. trafficController reads timeRemaining
/// to stop spawning.
/// </summary>
public class score : MonoBehaviour
{
    public UILabel uiScore;
    public UILabel uiTime;
    public UILabel uiTimeFinish;
    public UILabel uiScoreFinish;
    public UILabel levelCrashed;
    public TweenColor colorScore;
    public TweenScale scaleScore;
    public TweenRotation rotScore;
    public static int scor;
    public GameObject success;
    public UITexture starLeft;
    public UITexture starRight;
    public UITexture starMiddle;
    public static string gameOverReason;
    /// <summary>
    /// Points the next pass awards. Each addScore uses it and then raises it by one.
    /// </summary>
    public static int lastAdd = 1;
    /// <summary>
    /// Seconds left in the level. Start overwrites it when the chosen level gives a positive time.
    /// </summary>
    public static int timeRemaining = 60; //60 sec
    
    void Start()
    {
        PlayGamesPlatform.Activate();

        // Static fields keep their values across scene loads, so every level start resets them
        // here.
        scor = 0;
        carController.crashed = false;
        gameOverReason = string.Empty;
        lastAdd = 1;

        if (menuButtons._levelTime > 0)
        {
            timeRemaining = (int)menuButtons._levelTime;
        }

        // Shows the level's full time as m:ss, so 75 seconds becomes "1:15".
        uiTimeFinish.text = timeRemaining / 60 + ":" + zero(timeRemaining % 60); //setez timpul la choseeLevel
        // The first tick runs at once and the rest follow every second.
        InvokeRepeating("handleTime", 0, 1f);
        tracking.send("OpenLVL", menuButtons.levelChoosed + 1, false, 0, string.Empty);
        GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusStart, "Level " + (menuButtons.levelChoosed + 1));
    }

    public void addScore()
    {
        // Passing cars earn 1, 2, 3 and so on, so after three passes scor is 6.
        scor += lastAdd++;
        uiScore.text = scor.ToString();
        colorScore.Toggle();
        scaleScore.Toggle();
        rotScore.Toggle();
    }

    private void ads()
    {
        // The int Range excludes its upper bound, so i is 0, 1 or 2. A value of 2 shows no ad.
        int i = Random.Range(0, 3);

        if (!GoogleIABEventListener.noADS)
        {
            if (i == 0)
            {
                AdBuddizBinding.ShowAd();
            }
            else if (i == 1)
            {
                ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
            }
        }
    }

    /// <summary>
    /// Called each second. It shows the time first and then counts down, so the display reaches
    /// 0:00 before the counter hits -1 and ends the level.
    /// </summary>
    private void handleTime()
    {
        uiTime.text = timeRemaining / 60 + ":" + zero(timeRemaining % 60);
        timeRemaining = timeRemaining - 1;

        if (timeRemaining == -1)
        {
            // Shows the ad two seconds after the level ends.
            Invoke("ads", 2);

            // Stops the ticks so this end-of-level block runs only once.
            CancelInvoke("handleTime");
            GameObject.Find("BlackSprite").GetComponent<UISprite>().enabled = true;
            GameObject.Find("BlackSprite").GetComponent<TweenScale>().PlayForward();
            GameObject.Find("_Main Camera2").GetComponent<AudioSource>().Pause();

            uiScoreFinish.text = scor.ToString();
            // Stars depend on the share of _scoreNeeded reached: all of it gives 3, at least 75%
            // gives 2, and at least 60% gives 1. With 100 needed, a score of 70 gives 1 star.
            if (scor >= menuButtons._scoreNeeded)
            {
                success.SetActive(true);
                //if its already completed it with less stars, change it so it gets the upper score
                passedLevel(3);
                tracking.send("WIN3s", menuButtons.levelChoosed + 1, true, scor, "0:00");
                GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, "Level: " + (menuButtons.levelChoosed + 1), "3 Stars", scor);
            }
            else if (scor >= menuButtons._scoreNeeded * 0.75f && scor <= menuButtons._scoreNeeded)
            {
                success.SetActive(true);
                // Hiding star images leaves the number of stars earned on screen.
                starMiddle.enabled = false;
                passedLevel(2);

                tracking.send("WIN2s", menuButtons.levelChoosed + 1, true, scor, "0:00");
                GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, "Level: " + (menuButtons.levelChoosed + 1), "2 Stars", scor);
            }
            else if (scor >= menuButtons._scoreNeeded * 0.6f && scor <= menuButtons._scoreNeeded * 0.75f)
            {
                success.SetActive(true);
                starLeft.enabled = false;
                starRight.enabled = false;
                passedLevel(1);

                tracking.send("WIN1s", menuButtons.levelChoosed + 1, true, scor, "0:00");
                GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, "Level: " + (menuButtons.levelChoosed + 1), "1 Stars", scor);
            }
            else
            {
                //GameOver
                tracking.send("GameOver:LowScore", menuButtons.levelChoosed + 1, true, scor, "0:00");
                GameAnalytics.NewProgressionEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusFail, "Low score", "0:00", scor);
                levelCrashed.text = "Low Score";
                gameOverReason = "Low Score";
                GameObject.Find("Failed").GetComponent<UITexture>().enabled = true;
                GameObject.Find("Failed").GetComponent<TweenScale>().PlayForward();
                GameObject.Find("Failed").GetComponent<AudioSource>().Play();
            }
        }
    }

    /// <summary>
    /// Unlocks the level after the chosen one and keeps the best star count. Both arrays are saved
    /// only when nrStars beats the stored count. Each array defaults to 100 entries.
    /// </summary>
    private void passedLevel(int nrStars)
    {
        bool[] levels = PlayerPrefsX.GetBoolArray("levels", false, 100);
        int[] stars = PlayerPrefsX.GetIntArray("levelsStars", 0, 100);
        levels[menuButtons.levelChoosed + 1] = true;

        if (stars[menuButtons.levelChoosed] < nrStars)
        {
            stars[menuButtons.levelChoosed] = nrStars;
            PlayerPrefsX.SetIntArray("levelsStars", stars);
            PlayerPrefsX.SetBoolArray("levels", levels);
        }
    }

    public void stopHandleTime()
    {
        CancelInvoke("handleTime");
    }

    public void restartHandleTime()
    {
        // Resumes after a one-second delay rather than ticking at once.
        InvokeRepeating("handleTime", 1, 1f);
    }

    /// <summary>
    /// Pads seconds to two digits, so 5 gives "05".
    /// </summary>
    private string zero(int i)
    {
        if (i < 10)
        {
            return "0" + i.ToString();
        }
        return i.ToString();
    }

    public void openLeaderboard()
    {
        // When the player is not signed in, a tap only starts sign-in. The board opens on a later
        // tap.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
            });
        }
        else
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void goToMenu() //player pressed go to main page
    {
        Application.LoadLevel("Menu");
    }
}

/*
 * Connects the game to Google Play Games through Unity's Social API. Awake publishes the single
 * instance and schedules sign-in one second later, and Start builds a default client configuration
 * and activates the Play Games platform. The public methods open the leaderboard and achievement
 * screens or report the shared StoreAndRetrieve.bee_cur_score.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using UnityEngine.SocialPlatforms.GameCenter;

public class LBandAchieve : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so whichever instance wakes last is the one Instance returns; it stays null
    /// until some instance has woken.
    /// </summary>
    public static LBandAchieve lb_ins;


    public static LBandAchieve Instance
    {
        get
        {
            return lb_ins;
        }
    }
    void Awake()
    {
        lb_ins = this;
        // Invoke finds the method by name after a one-second delay, so for an enabled component
        // Authenticate runs after Start has activated the platform; renaming loginGP means
        // changing this string too.
        Invoke("loginGP", 1f);
    }
    // Use this for initialization
    void Start()
    {
        // An unmodified builder gives the default configuration, and InitializeInstance must come
        // before Activate for the platform to use it.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

        PlayGamesPlatform.InitializeInstance(config);
        // Enable debugging output (recommended)
        PlayGamesPlatform.DebugLogEnabled = true;

        // Initialize and activate the platform
        PlayGamesPlatform.Activate();
    }
    public void loginGP()
    {
        // The callback ignores its success flag, so nothing here reacts to a failed sign-in.
        Social.localUser.Authenticate(success =>
        {
        });
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void leaderShow()
    {
        Social.ShowLeaderboardUI();

    }
    public void achieve()
    {
        Social.ShowAchievementsUI();

    }

    public void leaderUpdated()
    {
        // Reports the current score under the id passed here, then opens the leaderboard UI from
        // the callback whether or not the report succeeded, since success is never checked.
        Social.ReportScore(StoreAndRetrieve.bee_cur_score, "LEADERBOARD_ID", success => {
            Social.ShowLeaderboardUI();
        });

    }

    public void AchiveUpdate()
    {
     


        // Each threshold is a separate if rather than an else-if, so one call reports every
        // milestone reached so far: a score of 170 reports the 50, 100 and 150 achievements, and
        // 40 reports none. Each is reported at 100 percent, and every later call sends all reached
        // ones again.
        if(StoreAndRetrieve.bee_cur_score >= 50)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_50", 100.0f, success =>
            {
                if(success)
                {
                    // Every threshold logs this same message on success, so the log does not show
                    // which achievement was unlocked.
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });
          
        }
        if (StoreAndRetrieve.bee_cur_score >= 100)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_100", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }
        if (StoreAndRetrieve.bee_cur_score >= 150)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_150", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }
        if (StoreAndRetrieve.bee_cur_score >= 200)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_200", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }

        if (StoreAndRetrieve.bee_cur_score >= 250)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_250", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }
        if (StoreAndRetrieve.bee_cur_score >= 300)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_300", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }
        if (StoreAndRetrieve.bee_cur_score >= 350)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_350", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }
        if (StoreAndRetrieve.bee_cur_score >= 400)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_400", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }
        if (StoreAndRetrieve.bee_cur_score >= 450)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_450", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }
        if (StoreAndRetrieve.bee_cur_score >= 500)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_500", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }
        if (StoreAndRetrieve.bee_cur_score >= 550)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_550", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }
        if (StoreAndRetrieve.bee_cur_score >= 600)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_600", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }
        if (StoreAndRetrieve.bee_cur_score >= 650)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_650", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }
        if (StoreAndRetrieve.bee_cur_score >= 700)
        {

            Social.ReportProgress("ACHIEVEMENT_ID_700", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }
        if (StoreAndRetrieve.bee_cur_score >= 750)
        {

            // Last of fifteen thresholds, spaced 50 apart from 50 to 750; scores above 750 report
            // nothing more.
            Social.ReportProgress("ACHIEVEMENT_ID_750", 100.0f, success =>
            {
                if (success)
                {
                    Debug.Log("Delhi completed Chennai Unlocked");
                }
            });

        }


    }
}

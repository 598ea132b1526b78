/*
 * Connects the game to a Java class through Unity's AndroidJavaObject and to Google Play Games
 * leaderboards through the Social API. Awake creates the shared Java object, writes configuration
 * into its static fields and calls its init method. Most public methods just forward to a named
 * Java method. Leaderboard methods sign in first when needed and then report a score.
 */
using UnityEngine;
using System;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;

public class PlayMy : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one Java object, and each Awake replaces it.
    /// </summary>
    private static AndroidJavaObject jo;
    private Action<bool> mAuthCallback;
    private static bool bFullAd;
    public int Pos;

    

    void Awake()
    {
        jo = new AndroidJavaObject("com.quatatia.gamead.playads");
        // The Java class receives this GameObject's name, and Start writes it again.
        jo.SetStatic<string>("ObjectName", gameObject.name);
        SetGameData();
        // All the configuration statics are written before init is called.
        jo.Call("init");
        // A positive Pos is passed to DisplayAd at once; 0 or less skips it.
        if(Pos>0)
        {
            PlayAd(Pos);
        }
    }

    private void SetGameData()
    {
        jo.SetStatic<string>("GAME_SID", "SODAWORKER");
        jo.SetStatic<string>("PREFER_KEY", "com.evlavan.soda");
        jo.SetStatic<string>("PREFERENCE_KEY", "com.evlavan.soda.key");
        jo.SetStatic<string>("AD_PID", "YOUR_ADMOB_BANNER_AD_UNIT_ID");
        jo.SetStatic<string>("AD_FULL", "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");
        jo.SetStatic<int>("GAMEAD_ID", 0);
        jo.SetStatic<string>("MORE_GAME_URL", "market://search?q=pub:\"EvlaVan\"");
        jo.SetStatic<string>("GAME_LIST_URL", "http://gamead.example/wbc_game_ad/quatatia/game_list.txt");
        jo.SetStatic<string>("GAME_IMG_URL_HEAD", "http://gamead.example/wbc_game_ad/quatatia/");
        jo.SetStatic<string>("GAME_AD_FILE_SHOW", "gad_gs");
    }

    // Use this for initialization
    void Start ()
    {
        // Keeps this GameObject across scene loads.
        DontDestroyOnLoad(this);
        jo.SetStatic<string>("ObjectName", transform.name);
        bFullAd = false;
        mAuthCallback= (bool success) => {
            if (success)
            {
                Debug.Log("Callback Result=" + success);
            }
        };

        // Activate makes Google Play Games the Social.Active platform, which DisplayLeader casts
        // to and the leaderboard calls go through.
        PlayGamesPlatform.Activate();
    }
	
    public void DisplyaFullAd()
    {
        jo.Call("displayInterstitialad");
    }

    public void CallFullAd()
    {
        jo.Call("adInterstitialInit");
    }
    public void CallFreeFullAd()
    {
        // bFullAd is false after Start, and the Java call happens only while it is true.
        if (bFullAd)
        {
            jo.Call("adInterstitialFree");
        }
    }

    public void CallLeader(int HighScore)
    {
        // When not signed in, it authenticates first and submits only on success; a failed sign-in
        // does nothing further.
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    SubmitHighScore(HighScore);
                }
            });
        }
        else
        {
            SubmitHighScore(HighScore);
        }
    }

    public void DisplayLeader()
    {
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_HIGHSCORE_LEADERBOARD_ID");
    }

    /// <summary>
    /// The leaderboard UI opens only after a successful report.
    /// </summary>
    private void SubmitHighScore(int count)
    {
        Social.ReportScore(count, "YOUR_HIGHSCORE_LEADERBOARD_ID", (bool success) =>
        {
            if (success)
            {
                DisplayLeader();
            }
        });
    }

    private void SubmitScoreAndShow(int count)
    {
        // Unlike SubmitHighScore, this opens the board whether or not the report succeeded.
        Social.ReportScore(count, "YOUR_SCORE_LEADERBOARD_ID", (bool success) =>
        {
            DisplayLeader();
        });
    }

    /// <summary>
    /// Same sign-in pattern as CallLeader, but it reports to the score leaderboard and only logs
    /// the outcome.
    /// </summary>
    public void SubmitScore(int count)
    {
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ReportScore(count, "YOUR_SCORE_LEADERBOARD_ID", (bool lsuccess) =>
                    {
                        if (lsuccess)
                        {
                            Debug.Log("Submit Score success");
                        }
                        else
                        {
                            Debug.Log("Submit Score fail");
                        }
                    });
                }
            });
        }
        else
        {
            Social.ReportScore(count, "YOUR_SCORE_LEADERBOARD_ID", (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Submit Score success");
                }
                else
                {
                    Debug.Log("Submit Score fail");
                }
            });
        }
    }

    /// <summary>
    /// As SubmitScore, but for the level leaderboard.
    /// </summary>
    public void SubmitLevel(int count)
    {
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ReportScore(count, "YOUR_LEVEL_LEADERBOARD_ID", (bool lsuccess) =>
                    {
                        if (lsuccess)
                        {
                            Debug.Log("Submit Level success");
                        }
                        else
                        {
                            Debug.Log("Submit Level fail");
                        }
                    });
                }
            });
        }
        else
        {
            Social.ReportScore(count, "YOUR_LEVEL_LEADERBOARD_ID", (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Submit Level success");
                }
                else
                {
                    Debug.Log("Submit Level fail");
                }
            });
        }
    }
    public void VibratorPhone(int itime)
    {
        jo.Call("ShakePhone", itime);
    }

    public void RateGame()
    {
        jo.Call("appStartRateActivity");
    }

    public void MoreGame()
    {
        jo.Call("gaShowMoreGame");
    }

    public void ExitApp()
    {
        jo.Call("AdSplash");
    }

    public void ShareApp(string sharemes)
    {
        jo.Call("startShareActivity",sharemes);
    }

    public void PlayAd(int pos)
    {
        jo.Call("DisplayAd",pos);
    }

    public void CloseAd()
    {
        jo.Call("CloseAd");
    }

	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// The result string is ignored, and any call quits the application.
    /// </summary>
    public void AdFinish(string result)
    {
        Application.Quit();
    }

    public void FullAdClose()
    {
        over.OverGlobal.SetTrue();
    }
}

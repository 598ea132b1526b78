/*
 * Drives the menu scene and the advert object through the Game helpers and checks their effects in
 * three ways: lines on the captured console, object positions and sprite names, and the engine's
 * quit flag. Each test calls Game.Start, which gives a fresh prefs file, new console capture and a
 * reset engine, so no test sees another's state; parallel test runs are turned off for the whole
 * assembly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuOpensWithTheBannerAndBobbingItems()
    {
        Game.Start();
        // Opening the menu alone puts the banner at position 2, and the advert object carries a
        // PlayMy component.
        Assert.Contains("[advert] banner at position 2", Game.Output.ToString());
        Assert.True(Game.Find("GoogleAd").GetComponent<PlayMy>());
        // After one second the start button is at y 2.88 and the other items sit near their own
        // heights; half a second later the start button is near 2.78, so the items move over time.
        Game.Wait(1);
        Assert.Equal(2.88f, Game.Find("m_btn_start_up").transform.position.y, 0.001f);
        Assert.InRange(Game.Find("m_btn_moreGames_up").transform.position.y, 0.15f, 0.19f);
        Assert.InRange(Game.Find("m_btn_exit_up").transform.position.y, -5.48f, -5.45f);
        Game.Wait(0.5f);
        Assert.Equal(2.78f, Game.Find("m_btn_start_up").transform.position.y, 0.02f);
    }

    [Fact]
    public void ButtonsShowPressedAndUpSpritesAndClick()
    {
        Game.Start();
        var more = Game.Find("m_btn_moreGames_up");
        // SendMessage calls the mouse handlers directly: enter and down swap in the down sprite,
        // exit and up restore the up sprite, and the click sound plays by the end.
        more.SendMessage("OnMouseEnter");
        Assert.Equal("m_btn_moreGames_down", Game.Sprite("m_btn_moreGames_up"));
        more.SendMessage("OnMouseExit");
        Assert.Equal("m_btn_moreGames_up", Game.Sprite("m_btn_moreGames_up"));
        more.SendMessage("OnMouseDown");
        Assert.Equal("m_btn_moreGames_down", Game.Sprite("m_btn_moreGames_up"));
        more.SendMessage("OnMouseUp");
        Assert.Equal("m_btn_moreGames_up", Game.Sprite("m_btn_moreGames_up"));
        Assert.Contains("[sound] click", Game.Output.ToString());
    }

    [Fact]
    public void StartLoadsThePlaySceneAndClosesTheBanner()
    {
        Game.Start();
        Game.Tap("m_btn_start_up");
        // A single frame is enough for the scene change: cap1 exists, the start button is gone,
        // and the banner is closed.
        Game.Frames(1);
        Assert.True(Game.Find("cap1"));
        Assert.False(Game.Find("m_btn_start_up"));
        Assert.Contains("[advert] banner closed", Game.Output.ToString());
    }

    [Fact]
    public void MoreGamesOpensThePluginPage()
    {
        Game.Start();
        Game.Tap("m_btn_moreGames_up");
        Assert.Contains("[advert] more-games page", Game.Output.ToString());
    }

    [Fact]
    public void ShareOpensTheShareSheetWithTheInvitation()
    {
        Game.Start();
        Game.Tap("m_btn_share_up");
        Assert.Contains("[advert] share sheet: Hey! Join me in this", Game.Output.ToString());
    }

    [Fact]
    public void HighScoreReportsTheStoredBestAndThenShowsTheBoard()
    {
        Game.Start();
        // The best score is stored after Start and before the tap, so the report reads prefs at
        // tap time; the reported line must also come before the board line.
        PlayerPrefs.SetInt("SodaWorkerH", 7);
        Game.Tap("m_btn_highScore_up");
        var output = Game.Output.ToString();
        int reported = output.IndexOf("YOUR_HIGHSCORE_LEADERBOARD_ID: reported 7");
        Assert.True(reported >= 0, output);
        Assert.True(output.IndexOf("[play games] board YOUR_HIGHSCORE_LEADERBOARD_ID, best score") > reported);
    }

    [Fact]
    public void ExitShowsTheSplashAdvertAndQuits()
    {
        Game.Start();
        Game.Tap("m_btn_exit_up");
        Assert.Contains("[advert] exit advert", Game.Output.ToString());
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void AdvertAndScoreCallsReachThePluginAndTheBoards()
    {
        Game.StartRound();
        var advert = Game.Find("GoogleAd");
        // Of these five calls, exactly two print the full-screen advert line, and none may print
        // an exception.
        foreach (var call in new[] { "CloseAd", "CallFullAd", "DisplyaFullAd", "RateGame", "CallFreeFullAd" })
            advert.SendMessage(call);
        advert.SendMessage("PlayAd", 1.0);
        advert.SendMessage("VibratorPhone", 300.0);
        advert.SendMessage("SubmitScore", 12.0);
        advert.SendMessage("SubmitLevel", 4.0);
        // Lines are trimmed so that the console's newline style does not affect the equality
        // checks.
        var lines = Game.Output.ToString().Split('\n').Select(l => l.Trim()).ToList();
        Assert.Contains("[advert] banner closed", lines);
        Assert.Equal(2, lines.Count(l => l == "[advert] full-screen advert shown, then closed"));
        Assert.Contains("[advert] rate page", lines);
        Assert.Contains("[advert] banner at position 1", lines);
        Assert.Contains("[advert] vibration of 300 ms", lines);
        Assert.Contains("[play games] YOUR_SCORE_LEADERBOARD_ID: reported 12", lines);
        Assert.Contains("Submit Score success", lines);
        Assert.Contains("[play games] YOUR_LEVEL_LEADERBOARD_ID: reported 4", lines);
        Assert.Contains("Submit Level success", lines);
        Assert.DoesNotContain(lines, l => l.StartsWith("Exception"));
        // FullAdClose leaves the over panel's best text reading 0 under fresh prefs, and AdFinish
        // then quits the engine.
        advert.SendMessage("FullAdClose");
        Assert.Equal("Hight Score: 0", Game.Find("over_best").GetComponent<TextMesh>().text);
        advert.SendMessage("AdFinish", "done");
        Assert.True(Engine.Quit);
    }
}

/*
 * Plays rounds through the Game helpers and checks the results on the shared singletons
 * (TimeCon.TimeCh for score and time, ControlHand.GlobalCh for the hand and the game-over flag,
 * ManBottle.GlobalMb for the conveyor, Tip.GlobalTip for praise and digits), on object transforms
 * and sprite names, on console lines and on stored prefs. The time bar's x scale works as
 * remaining seconds over 30: AddTime(30) fills it to 1, and taking the 30 back and then waiting 5
 * seconds leaves 1/3, so the opening half bar holds 15 seconds. Each test starts from StartRound,
 * which taps start and runs two frames.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// The time bar's width, read from its x scale, where 1 means full.
    /// </summary>
    static float Bar => Game.Find("timebar").transform.localScale.x;
    static string Text(string name) => Game.Find(name).GetComponent<TextMesh>().text;

    [Fact]
    public void RoundStartsWithEightBottlesASweepingHandAndAHalfBar()
    {
        Game.StartRound();
        var bottles = Engine.Objects.Select(g => g.GetComponent<Bottle>()).Where(b => b).ToList();
        // Eight bottles, 2.8 apart from x 0 to 19.6; all of them start as type 0 or 1, which need
        // a cap rather than the white button.
        Assert.Equal(Enumerable.Range(0, 8).Select(i => 2.8f * i), bottles.Select(b => b.transform.position.x));
        Assert.All(bottles, b => Assert.InRange(b.bottletype, 0, 1));
        var hand = Game.Find("hand").transform;
        Assert.Equal(8.35f, hand.position.y, 0.001f);
        Assert.Equal(0.5f, Bar, 0.01f);
        float widest = 0;
        // Over 120 frames (two seconds) the hand must reach 0.7 from centre on either side, and
        // the tip must track its x on every frame.
        for (int frame = 0; frame < 120; frame++)
        {
            Game.Frames(1);
            widest = Math.Max(widest, Math.Abs(hand.position.x));
            Assert.Equal(hand.position.x, Game.Find("tip").transform.position.x, 0.001f);
        }
        Assert.Equal(0.7f, widest, 0.03f);
        // Together with the two seconds already played, this is 20.1 seconds, past the 15 seconds
        // a half bar holds, so the tip must be gone.
        Game.Wait(18.1f);
        Assert.False(Game.Find("tip"));
    }

    [Fact]
    public void StraightMatchingCapScoresAddsTimeAndSpeedsTheSweep()
    {
        Game.StartRound();
        var bottle = Game.UnderHand;
        var hand = Game.Find("hand").transform;
        float bar = Bar;
        // The second tap, with the other cap in the same frame, must not change the outcome: the
        // score stays 1 and the cap stays straight.
        Game.Tap(bottle.bottletype == 0 ? "cap1" : "cap2");
        Game.Tap(bottle.bottletype == 0 ? "cap2" : "cap1");
        Game.Until(() => bottle.transform.position.x < 0);
        Assert.Equal(1, TimeCon.TimeCh.GetScore());
        // One good cap adds 1.4 seconds, which is 1.4/30 ≈ 0.0467 of the bar; the lower bound
        // leaves 0.01 for the countdown during the frames the bottle takes to move past x 0.
        Assert.InRange(Bar - bar, 1.4f / 30 - 0.01f, 1.4f / 30);
        var parts = Game.Parts(bottle);
        var cap = parts.Single(g => g.name == "bottlecap" + bottle.bottletype + "(Clone)");
        Assert.Equal(0f, cap.transform.rotation.eulerAngles.z);
        Assert.Contains(parts, g => g.name == "right(Clone)");
        Assert.True(parts.Single(g => g.name == "smoke").activeSelf);
        Game.Until(() => Math.Abs(ControlHand.GlobalCh.Direction.x) > 0.5f);
        float x = hand.position.x;
        Game.Frames(1);
        // With a score of 1 the sweep speed becomes 1.4 + 1.4/30 ≈ 1.4467 per second, which is
        // about 0.02411 per 1/60 s frame.
        Assert.Equal((1.4f + 1.4f / 30) / 60, Math.Abs(hand.position.x - x), 0.0001f);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TiltedOrMismatchedCapEndsTheRound(bool tilted)
    {
        Game.StartRound();
        var bottle = Game.UnderHand;
        // A tilted run waits until the hand is more than 0.2 from centre and then taps the
        // matching cap; an untilted run taps the other cap as soon as the hand has moved.
        Game.Until(() => Math.Abs(Game.Find("hand").transform.position.x) > (tilted ? 0.2f : 0f));
        // Parsed as (bottletype == 0) == tilted, so a type 0 bottle gets cap1 when tilted and cap2
        // when not, and the reverse holds for type 1.
        Game.Tap(bottle.bottletype == 0 == tilted ? "cap1" : "cap2");
        Game.Until(() => ControlHand.bGameOver);
        var parts = Game.Parts(bottle);
        var cap = parts.Single(g => g.name.StartsWith("bottlecap"));
        // Only a tilted cap is left turned, by 15 degrees; a mismatched cap is put on straight.
        Assert.Equal(tilted ? 15f : 0f, Math.Abs(cap.transform.rotation.eulerAngles.z));
        Assert.Contains(parts, g => g.name == "error(Clone)");
        Assert.Equal(0, TimeCon.TimeCh.GetScore());
        Assert.False(Game.Find("whitecap"));
    }

    [Fact]
    public void CapOnABottleForTheWhiteButtonSmashesAndEndsTheRound()
    {
        Game.StartRound();
        // A cap on a type 2 or 3 bottle smashes it instead of capping it, and the round ends.
        Game.TurnsUntilPass();
        Game.Turn("cap1");
        Assert.True(ControlHand.bGameOver);
        Assert.True(Game.Find("smash(Clone)"));
        Assert.DoesNotContain(Game.Parts(Game.UnderHand), c => c.name.StartsWith("bottlecap"));
    }

    [Fact]
    public void WhiteButtonPassesBottlesOfType2And3Only()
    {
        Game.StartRound();
        Game.TurnsUntilPass();
        var bottle = Game.UnderHand;
        int score = TimeCon.TimeCh.GetScore();
        float conveyor = ManBottle.GlobalMb.transform.position.x;
        Game.Tap("cap3");
        Game.Frames(1);
        // While passing, the conveyor moves 20 units per second, which is 1/3 of a unit in the
        // first frame.
        Assert.Equal(conveyor - 20f / 60, ManBottle.GlobalMb.transform.position.x, 0.001f);
        Assert.Equal(score + 1, TimeCon.TimeCh.GetScore());
        Assert.Contains(Game.Parts(bottle), c => c.name == "right(Clone)");
        Game.Until(() => Math.Abs(ControlHand.GlobalCh.Direction.x) > 0.5f);
        // The white button on a type 0 or 1 bottle ends the round and marks the bottle with an
        // error.
        Game.TurnsUntilPass(false);
        bottle = Game.UnderHand;
        Game.Turn("cap3");
        Assert.True(ControlHand.bGameOver);
        Assert.Contains(Game.Parts(bottle), c => c.name == "error(Clone)");
    }

    [Fact]
    public void ComboShowsTheScoreInDigitsAndPraisesAStreak()
    {
        Game.StartRound();
        // The first good turn brings no praise; the second shows the combo, with 2 drawn as a
        // single digit sprite in num0 and no num1.
        Game.Turn();
        Assert.DoesNotContain("[sound] Good", Game.Output.ToString());
        Game.Turn();
        Assert.True(Game.Find("combo"));
        Assert.Equal("digit2", Game.Sprite("num0"));
        Assert.False(Game.Find("num1"));
        Assert.True(Game.Find("good"));
        Assert.Contains("[sound] Good", Game.Output.ToString());
    }

    [Fact]
    public void StreakTiersAndDigitsFollowTheirRanges()
    {
        Game.StartRound();
        // Boundary pairs pin the tiers: Good at 9, Cool from 10 to 19, Perfect from 20 to 49, and
        // Amazing from 50.
        foreach (var (streak, sound) in new[] { (9, "Good"), (10, "Cool"), (19, "Cool"), (20, "Perfect"), (49, "Perfect"), (50, "Amazing") })
        {
            // The output is cleared so that the last sound line can only come from this call.
            Game.Output.GetStringBuilder().Clear();
            Tip.GlobalTip.DealCorrect(streak);
            Assert.Equal("[sound] " + sound, Game.Output.ToString().Split('\n').Last(l => l.StartsWith("[sound]")).Trim());
        }
        // Digits run from the most significant in num0: 47 uses two sprites, and 305 uses three,
        // including the zero.
        Tip.GlobalTip.DisplayScore(47);
        Assert.Equal(("digit4", "digit7"), (Game.Sprite("num0"), Game.Sprite("num1")));
        Assert.False(Game.Find("num2"));
        Tip.GlobalTip.DisplayScore(305);
        Assert.Equal(("digit3", "digit0", "digit5"), (Game.Sprite("num0"), Game.Sprite("num1"), Game.Sprite("num2")));
    }

    [Fact]
    public void CountdownShrinksFromTheLeftEdgeAndEndsTheRound()
    {
        Game.StartRound();
        TimeCon.TimeCh.AddTime(30);
        Game.Frames(1);
        Assert.Equal(1f, Bar);
        TimeCon.TimeCh.ReduceTime(30);
        Game.Wait(5);
        var bar = Game.Find("timebar").transform;
        Assert.Equal(1f / 3, bar.localScale.x, 0.01f);
        // The bar shrinks from the left edge: at full scale it is 9.2 wide, so position minus half
        // of 9.2 × scale stays at −4.6; at 1/3, x is about −3.07.
        Assert.Equal(-4.6f, bar.position.x - 9.2f * bar.localScale.x / 2, 0.001f);
        // After the 5-second wait, 10 seconds remain; at 9.8 more the round is still on, and at
        // 0.3 more it is over.
        Game.Wait(9.8f);
        Assert.False(ControlHand.bGameOver);
        Game.Wait(0.3f);
        Assert.True(ControlHand.bGameOver);
        Assert.Contains("[sound] fail", Game.Output.ToString());
        Game.Wait(2.6f);
        Assert.Equal(0f, Game.Find("over").transform.position.x);
    }

    [Fact]
    public void GameOverBlocksTheCapsThenSlidesThePanelInAfterTheBanner()
    {
        Game.StartRound();
        // The white button on the first bottle, which is type 0 or 1, is a quick way to end the
        // round.
        Game.Turn("cap3");
        // After the game ends, cap1 takes no tap, and pressing it directly does not swap in a
        // pressed sprite.
        Assert.False(Engine.Tap("cap1"));
        Game.Find("cap1").SendMessage("OnMouseDown");
        Assert.Equal("cap1", Game.Sprite("cap1"));
        Game.Wait(1.9f);
        Assert.Equal(20f, Game.Find("over").transform.position.x);
        // Only the text after the last banner-closed line is searched; the banner returns between
        // 1.9 and 2.1 seconds after the game ends, while the panel is still off screen at x 20.
        Assert.DoesNotContain("banner at position", Game.Output.ToString().Split("banner closed").Last());
        Game.Wait(0.2f);
        Assert.Contains("banner at position 2", Game.Output.ToString().Split("banner closed").Last());
        Game.Wait(0.5f);
        Assert.Equal(0f, Game.Find("over").transform.position.x);
        Assert.Equal("0", Text("over_score"));
        Assert.Equal("Hight Score: 0", Text("over_best"));
        Assert.False(Game.Find("combo"));
    }

    [Fact]
    public void AdvertsAlternateAndTheBestScoreIsKeptAcrossRoundsAndRuns()
    {
        var prefs = System.IO.Path.GetTempFileName();
        Game.StartRound(prefs);
        Game.Turn();
        // The first game over shows the panel without a full-screen advert and stores a best of 1;
        // the second, after replay, shows the advert, and its panel is in place by 0.6 seconds.
        Game.Turn("cap3");
        Game.Wait(2.6f);
        Assert.Equal("Hight Score: 1", Text("over_best"));
        Game.Tap("btn_replay");
        Game.Frames(2);
        Game.Turn("cap3");
        Assert.Contains("full-screen advert", Game.Output.ToString());
        Game.Wait(0.6f);
        Assert.Equal(0f, Game.Find("over").transform.position.x);
        Assert.Equal(("0", "Hight Score: 1"), (Text("over_score"), Text("over_best")));
        // A new run on the same prefs file gets the third game over, whose panel is still at x 20
        // after 0.6 seconds; the stored counter reaches 3 and the best stays 1 across both runs.
        Game.StartRound(prefs);
        Game.Turn("cap3");
        Game.Wait(0.6f);
        Assert.Equal(20f, Game.Find("over").transform.position.x);
        Assert.Equal((3, 1), (PlayerPrefs.GetInt("SodaWorkerAd"), PlayerPrefs.GetInt("SodaWorkerH")));
    }

    [Fact]
    public void ReplayStartsAFreshRoundAndMenuGoesBack()
    {
        Game.StartRound();
        var advert = Game.Find("GoogleAd");
        Game.Turn();
        Game.Turn("cap3");
        Game.Tap("btn_replay");
        Game.Frames(2);
        Assert.Equal(0, TimeCon.TimeCh.GetScore());
        Assert.Equal(0.5f, Bar, 0.01f);
        Assert.False(ControlHand.bGameOver);
        Game.Tap("btn_menu");
        Game.Frames(1);
        Assert.True(Game.Find("m_btn_start_up"));
        // Going back to the menu closes the banner and reopens it at position 2, and these are the
        // last two lines of output.
        Assert.EndsWith("[advert] banner closed\n[advert] banner at position 2\n", Game.Output.ToString().Replace("\r", ""));
        // The advert object survives both scene changes as the same single instance.
        Assert.Same(advert, Game.Find("GoogleAd"));
        Assert.Single(Engine.Objects, g => g.name == "GoogleAd");
    }

    [Fact]
    public void ConveyorJudgesTheBottleUnderTheHandOnEveryTurn()
    {
        Game.StartRound();
        var conveyor = ManBottle.GlobalMb;
        // For 50 turns the bottle the conveyor judges must be the one under the hand; each turn
        // moves the conveyor one 2.8 bottle spacing left, and exactly eight bottles are kept by
        // recycling.
        for (int turn = 1; turn <= 50; turn++)
        {
            var under = Game.UnderHand;
            Assert.True(under == conveyor.bt, "turn " + turn + " judged x=" + conveyor.bt.transform.position.x);
            Game.Turn();
            Assert.False(ControlHand.bGameOver, "turn " + turn);
            Assert.Equal(-2.8f * turn, conveyor.transform.position.x, 0.001f);
            Assert.Equal(8, Engine.Objects.Count(g => g.GetComponent<Bottle>()));
        }
        // Background pieces stay 19.2 apart and within −22 to 19.2 after the conveyor has
        // travelled 140 units.
        var backgrounds = conveyor.BrandList.Select(b => b.transform.position.x).ToList();
        Assert.All(backgrounds, x => Assert.InRange(x, -19.2f - 2.8f, 19.2f));
        Assert.Equal(19.2f, backgrounds[1] - backgrounds[0], 0.001f);
    }
}

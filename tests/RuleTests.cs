/*
 * Checks the rules behind the jobs with edge inputs: which level PlayNow picks, how progress and
 * gift milestones are kept, when interstitials and ratings appear, how hint strings are parsed,
 * and how the shop and the video blur react. Theories seed prefs from their parameters; facts set
 * up the one state they need and play through it with the same helpers as the job tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Theory]
    [InlineData(0, 0, 1)]
    [InlineData(60, 5, 126)]
    [InlineData(60, 60, 240)]
    public void PlayNowWalksThePacksInOrder(int pack1, int pack3, int expected)
    {
        // Later packs are filled only when an earlier pack is, so the expected level is the first
        // uncleared one. For (60, 5), the sum 60 + 60 + 5 + 1 = 126; for (60, 60), every pack is
        // full and PlayNow opens level 240.
        Saved("LevelN1=" + pack1, "LevelN2=" + (pack1 == 0 ? 0 : 60), "LevelN3=" + pack3, "LevelN4=" + (pack3 == 60 ? 60 : 0));
        Launch();
        Do("click PlayNow");
        Assert.Equal(expected, Game.chooseLevel);
    }

    [Fact]
    public void ReplayingAnOldLevelKeepsHigherProgressAndTheMenuShowsIt()
    {
        Saved("LevelN1=5");
        Launch();
        Open(1);
        Solve();
        // Winning level 1 again does not lower saved progress from 5.
        Assert.Equal(5, Pref("LevelN1"));
        Do("click Next", "click Pause", "click BackToMenu");
        Assert.True(Canvas.LevelN1[4].transform.GetChild(1).gameObject.activeSelf);
        Do("click 06", "wait 0.5");
        Solve();
        Do("click Next", "click CloseGift", "click Next", "click Pause", "click BackToMenu", "click Back");
        // After the replay and the win of level 6, pack 1 holds 6 cleared levels, which is also
        // the star total.
        Assert.Equal(("6/60", "6"), (Canvas.textStarMenu1.text, Canvas.amoutStar.text));
    }

    [Theory]
    [InlineData(9, "50%")]
    [InlineData(39, "33.3%")]
    [InlineData(49, "75%")]
    [InlineData(53, "25%")]
    public void TheGiftPercentMeasuresTheGapToTheNextGift(int progress, string percent)
    {
        Saved("LevelN1=" + progress);
        Launch();
        Do("click PlayNow", "wait 0.5");
        Solve();
        // Percent = (progress − last gift) / (next gift − last gift), with 60 as the final mark.
        // Level 10: (10 − 6) / 8 = 50%. Level 40: 2/6 = 33.3%. Level 50: 6/8 = 75%. Level 54: (54
        // − 52) / 8 = 25%.
        Assert.Equal(percent, Canvas.textPercentGift.text);
    }

    [Fact]
    public void AGiftOpensOncePerMilestoneInEachPack()
    {
        Saved("LevelN1=6", "GiftN1=6", "LevelN2=5");
        Launch();
        Open(6);
        Solve();
        Assert.True(Canvas.objWin.activeSelf && !Canvas.objGiftOpen.activeSelf);
        // GiftN1 already records milestone 6, so no gift opens and the hints stay at 300.
        Assert.Equal(300, Pref("Hint"));
        Launch();
        // Level 66 is milestone 6 of pack 2, whose gift is tracked separately as GiftN2.
        Open(66);
        Solve();
        Assert.True(Canvas.objGiftOpen.activeInHierarchy);
        Assert.Equal(6, Pref("GiftN2"));
        Do("click CloseGift");
        Assert.False(Canvas.objGiftOpen.activeSelf || Canvas.blurNext.activeSelf);
    }

    [Theory]
    [InlineData("Ads=1", 8)]
    [InlineData("Ads=0", 4)]
    [InlineData("Unloaded=1", 8)]
    public void NoInterstitialWithoutItsConditions(string setting, int level)
    {
        Saved(setting, "LevelN1=" + (level - 1));
        Launch();
        // The Unloaded case turns off the interstitial's loaded flag; the other cases keep it on.
        AdmodADS.Instance.interstitial.loaded = setting != "Unloaded=1";
        Open(level);
        Printed();
        Solve();
        Assert.DoesNotContain("ad:", Printed());
    }

    [Theory]
    [InlineData(61, "timeAds1", "LevelN1=0")]
    [InlineData(8, "timeAds2", "LevelN1=7")]
    public void InterstitialsSkipOneWinThenWaitTheIntervalOfTheStarTotal(int level, string interval, string progress)
    {
        Saved(progress);
        Launch();
        // Both intervals are set to 1000 and then the one under test to 0, so only that interval
        // can let an ad through.
        Do("remote timeAds1 1000", "remote timeAds2 1000", $"remote {interval} 0");
        Open(level);
        string[] shown = new string[3];
        for (int i = 0; i < 3; i++)
        {
            Printed();
            Solve();
            shown[i] = Printed();
            Do("click Next");
        }

        // Over three wins in a row an ad shows on the first and third but not on the second.
        Assert.Equal(new[] { true, false, true }, shown.Select(p => p.Contains("ad: interstitial shown")));
    }

    [Fact]
    public void TheIntrosHandDrawsTheWholeHintForFree()
    {
        Launch();
        Open(1);
        Do("click Hand");
        // The intro's hand marks the whole 4-cell route of level 1 and spends no hints.
        Assert.Equal((4, 300), (HintMarks(), Pref("Hint")));
    }

    [Fact]
    public void AHintNumberWithoutItsDashIsNotRead()
    {
        Launch();
        Game.objLevel[0].GetComponent<Hint>().hint = "0-1-3-2";
        Open(1);
        // Only numbers followed by a dash are read, so the final 2 of "0-1-3-2" is dropped.
        Assert.Equal(new[] { 0, 1, 3 }, Game.SuggestHint);
    }

    [Fact]
    public void TheShopProcessingPanelShowsEachStateAndIgnoresUnknownPacks()
    {
        Launch();
        ManagerShop shop = ManagerShop.Instance;
        shop.BuyCoin(0);
        // Pack numbers 0 and 6 are outside 1 to 5 and open nothing.
        shop.BuyCoin(6);
        Assert.False(shop.objProcessingShop.activeSelf);
        shop.BuyCoin(3);
        Assert.Equal("Pending...", shop.ProcessingText.text);
        shop.ProcessingBuyShop(2);
        Assert.Equal("Purchase Successful", shop.ProcessingText.text);
        shop.BuyCoinSucess(0);
        // A completed purchase with pack 0 shows neither panel.
        Assert.False(shop.objProcessingShop.activeSelf || shop.objRecivePanel.activeSelf);
    }

    [Fact]
    public void TheVideoBlurStaysUntilTheTimerHasPassedAndAnAdIsReady()
    {
        Launch();
        Open(1);
        Do("click Video", "click OK");
        Solve();
        Assert.True(ManagerShop.Instance.blurRewardVideo.activeSelf);
        UnityAds.Instance.ready = false;
        Do("remote timeReward 0", "click Next");
        // Even with the timer passed, the blur stays while no ad is ready.
        Assert.True(ManagerShop.Instance.blurRewardVideo.activeSelf);
        UnityAds.Instance.ready = true;
        Solve();
        Assert.False(ManagerShop.Instance.blurRewardVideo.activeSelf);
    }

    [Fact]
    public void RatingWaitsForAMilestoneAndLaterKeepsItOpen()
    {
        Saved("LevelN1=49", "Ratting=1");
        Launch();
        Open(50);
        Solve();
        // With Ratting=1 saved, milestone 50 goes straight to the win panel.
        Assert.True(Canvas.objWin.activeSelf && !Canvas.objRatting.activeSelf);
        Saved("LevelN1=14");
        Launch();
        Open(15);
        Solve();
        Do("back");
        Assert.True(Canvas.objWin.activeSelf && !Canvas.objRatting.activeSelf);
        // Dismissing the rating panel with back shows the win panel and leaves Ratting at 0.
        Assert.Equal(0, Pref("Ratting"));
    }

    [Fact]
    public void SavedTogglesHoldAtLaunchAndMovesCycleTheirSounds()
    {
        Saved("Music=0", "Sound=0");
        Launch();
        Assert.False(ManagerMusic.Instance.backGround.isPlaying || ManagerMusic.Instance.isSound);
        Assert.True(ManagerMusic.Instance.transSound.GetChild(0).gameObject.activeSelf && ManagerMusic.Instance.transMusic.GetChild(0).gameObject.activeSelf);
        Open(1);
        Assert.False(ManagerMusic.Instance.backGroundGamePlay.isPlaying);
        Saved("LevelN1=19");
        Launch();
        Open(20);
        Printed();
        foreach (var cell in Path(20).Skip(1).Take(4))
        {
            Tap(cell);
        }

        // Substring(7) strips the "sound: " prefix. Four moves cycle through Move2, Move3, Move1
        // and back to Move2.
        Assert.Equal(new[] { "Move2", "Move3", "Move1", "Move2" }, Printed().Split('\n').Where(l => l.StartsWith("sound: Move")).Select(l => l.Substring(7)));
    }
}

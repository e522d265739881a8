/*
 * Plays each job of the game end to end through the shared Play helpers. Each test launches the
 * game, optionally after seeding saved prefs, and drives it with clicks, taps and back presses. It
 * then checks prefs, screen objects, level numbers and the printed trace of sounds, events and
 * ads. Several tests call Printed() and discard the result before an action, so that a later
 * Printed() check is read against what that action produced.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of shared/jobs.md, played as a player would.</summary>
public class JobTests : Play
{
    [Fact]
    public void FirstLaunchSeedsPrefsAndFillsTheScreens()
    {
        Launch();
        // First-launch defaults: 300 hints, no progress or gifts in any pack, no ad-free purchase
        // or rating, and both audio toggles on.
        foreach (var (key, value) in new[] { ("Hint", 300), ("LevelN1", 0), ("LevelN4", 0), ("GiftN1", 0), ("GiftN4", 0), ("Ads", 0), ("Ratting", 0), ("TopStar", 0), ("Music", 1), ("Sound", 1) })
        {
            Assert.Equal(value, Pref(key));
        }

        Assert.True(Canvas.objStart.activeInHierarchy);
        Assert.Equal("300", Canvas.textHint.text);
        Assert.Equal(new[] { "Exercise", "Beginner", "Advanced", "Master", "0/60" }, new[] { Canvas.textMenu1.text, Canvas.textMenu2.text, Canvas.textMenu3.text, Canvas.textMenu4.text, Canvas.textStarMenu4.text });
        // All 240 level buttons carry their level number as text on child 4, numbered 1 to 240
        // across the four packs.
        Assert.Equal(Enumerable.Range(1, 240).Select(n => n.ToString()), Canvas.Level.Select(b => b.transform.GetChild(4).GetComponent<UnityEngine.UI.Text>().text));
        // Buttons inside a pack show two-digit numbers, so the first and last of pack 3 read "01"
        // and "60".
        Assert.Equal(new[] { "01", "60" }, new[] { Canvas.LevelN3[0], Canvas.LevelN3[59] }.Select(b => b.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text));
        ManagerShop shop = ManagerShop.Instance;
        // The five coin packs are labelled in shop order, and the 1600 and 250 amounts are the
        // ones the shop test later credits.
        Assert.Equal(new[] { "500 Coin", "1600 Coin", "2800 Coin", "6500 Coin", "250 Coin" }, new[] { shop.textCoin1, shop.textCoin2, shop.textCoin3, shop.textCoin4, shop.textCoin5 }.Select(t => t.text));
        Assert.True(ManagerMusic.Instance.backGround.isPlaying);
        // Child 1 active on both toggles is the on state; after muting, child 0 becomes active
        // instead.
        Assert.True(ManagerMusic.Instance.transSound.GetChild(1).gameObject.activeSelf && ManagerMusic.Instance.transMusic.GetChild(1).gameObject.activeSelf);
        CatColour();

        Do("click Start", "click Pack2");
        foreach (var pack in new[] { Canvas.LevelN1, Canvas.LevelN2, Canvas.LevelN3, Canvas.LevelN4 })
        {
            Assert.True(pack[0].transform.GetChild(0).gameObject.activeSelf && !pack[0].transform.GetChild(3).gameObject.activeSelf);
            Assert.True(pack.Skip(1).All(b => b.transform.GetChild(3).gameObject.activeSelf));
            // In every pack the same seven levels carry an extra marker under their lock. These
            // are the gift milestones that the gift percentages are measured against.
            Assert.Equal(new[] { 6, 14, 22, 30, 38, 44, 52 }, Enumerable.Range(1, 60).Where(n => pack[n - 1].transform.GetChild(3).GetChild(0).gameObject.activeSelf));
        }
    }

    [Fact]
    public void RelaunchKeepsProgressAndSettings()
    {
        Launch();
        Open(1);
        Solve();
        Do("click Next", "click Video", "click OK", "click Pause", "click Sound", "click Music");
        Launch();
        // One win saves LevelN1=1, the video adds 25 to the starting 300 hints, and both toggles
        // were switched off. All four values must survive the relaunch.
        Assert.Equal((1, 325, 0, 0), (Pref("LevelN1"), Pref("Hint"), Pref("Sound"), Pref("Music")));
        Assert.Equal("325", Canvas.textHint.text);
        Assert.False(ManagerMusic.Instance.isSound || ManagerMusic.Instance.backGround.isPlaying);
        Do("click Start", "click Pack1");
        Assert.True(Canvas.LevelN1[0].transform.GetChild(1).gameObject.activeSelf && Canvas.LevelN1[1].transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void MenusFadeBetweenTitleMenuAndLists()
    {
        Saved("LevelN1=3", "LevelN2=2");
        Launch();
        Do("click Start");
        Assert.True(Canvas.objMenu.activeInHierarchy && !Canvas.objStart.activeInHierarchy);
        // The star total is the sum of saved progress across packs: 3 + 2 = 5. Pack 2 shows its
        // own count out of 60.
        Assert.Equal(("5", "2/60"), (Canvas.amoutStar.text, Canvas.textStarMenu2.text));
        Do("click Pack2");
        Assert.True(Canvas.objLevel2.activeInHierarchy && !Canvas.objMenu.activeInHierarchy);
        Assert.Equal("Beginner", Canvas.textLevel.text);
        Do("click Back");
        Assert.True(Canvas.objMenu.activeInHierarchy && !Canvas.objLevel.activeInHierarchy);
        Do("click Back");
        Assert.True(Canvas.objStart.activeInHierarchy && !Canvas.objMenu.activeInHierarchy);
    }

    [Fact]
    public void OpeningALevelStartsPlay()
    {
        Saved("LevelN3=5");
        Launch();
        Printed();
        Open(1);
        Assert.True(Canvas.objGamePlay.activeInHierarchy && Canvas.objIntroLevel1.activeSelf);
        // Splitting and rejoining collapses any run of spaces, so the check does not depend on the
        // label's spacing.
        Assert.Equal("Exercise 1", string.Join(" ", Canvas.namelevelGamePlaytext.text.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)));
        Assert.All(Game.TransBtnArray, cell => Assert.Equal(1, cell.transform.childCount));
        Assert.True(Game.BtnGrid[0].transform.GetChild(4).GetChild(0).gameObject.activeSelf);
        Assert.False(Game.transCat.gameObject.activeSelf);
        Assert.Contains("event: 1_PlayLevel_1", Printed());
        Assert.True(ManagerMusic.Instance.backGroundGamePlay.isPlaying && !ManagerMusic.Instance.backGround.isPlaying);
        Assert.Equal(6f, Camera.main.orthographicSize);

        // Pack 3 level 10 is still locked with LevelN3=5, so clicking it must leave gameplay
        // closed. Level 06 is open.
        Do("click Pause", "click BackToMenu", "click Back", "click Pack3", "click 10");
        Assert.False(Canvas.objGamePlay.activeInHierarchy);
        Do("click 06");
        // Pack 3 level 6 is global level 2 × 60 + 6 = 126.
        Assert.Equal(126, Game.chooseLevel);
        // The camera size for this level differs from the 6 used for level 1.
        Assert.Equal(6.8f, Camera.main.orthographicSize);
    }

    [Fact]
    public void PlayNowOpensTheFirstUnclearedLevel()
    {
        Saved("LevelN1=60", "LevelN2=12");
        Launch();
        Do("click PlayNow");
        Assert.True(Canvas.objGamePlay.activeInHierarchy);
        // PlayNow opens the level after the saved progress: pack 1 is full, so 60 + 12 + 1 = 73.
        Assert.Equal(73, Game.chooseLevel);
    }

    [Fact]
    public void TapsExtendStepBackAndCutThePath()
    {
        Saved("LevelN1=19");
        Launch();
        Open(20);
        // Path(20) gives the cells of level 20's route in order, and each Tap below uses an index
        // into it.
        var path = Path(20);
        Printed();
        Tap(path[1]);
        Tap(path[2]);
        // The cat's z rotation follows the direction of the last step: 90 after the first two taps
        // and -90 after the next two.
        Assert.Equal(90f, Game.transCat.localEulerAngles.z);
        Tap(path[3]);
        Tap(path[4]);
        Assert.Equal(-90f, Game.transCat.localEulerAngles.z);
        // Five cells are on the grid now: the start cell plus the four tapped.
        Assert.Equal(5, Game.BtnGrid.Count);
        Assert.True(Vector2.Distance(Game.transCat.position, Game.BtnGrid[4].transform.position) < 0.05f);
        Assert.Contains("sound: Move", Printed());
        // path[6] is not next to the last cell, path[4], so the tap is ignored and the count stays
        // at 5.
        Tap(path[6]);
        Assert.Equal(5, Game.BtnGrid.Count);
        // Tapping a cell already on the path cuts the path back to it: path[3] leaves 4 cells.
        Tap(path[3]);
        Assert.Equal(4, Game.BtnGrid.Count);
        Tap(path[4]);
        // Tapping path[1] cuts back to two cells.
        Tap(path[1]);
        Assert.Equal(2, Game.BtnGrid.Count);
        foreach (int i in new[] { 2, 3, 4, 5, 0 })
        {
            // After walking forward to path[5], tapping the start cell path[0] cuts the path down
            // to that single cell.
            Tap(path[i]);
        }

        Assert.Single(Game.BtnGrid);
    }

    [Fact]
    public void WinningSavesProgressAndOpensTheWinPanel()
    {
        Launch();
        Open(1);
        Printed();
        Solve();
        // Winning level 1 saves it as pack 1 progress and raises TopStar to 1.
        Assert.Equal((1, 1), (Pref("LevelN1"), Pref("TopStar")));
        // The gift percent is the progress past the last gift over the gap to the next. Here (1 −
        // 0) / 6 = 16.7%.
        Assert.Equal("16.7%", Canvas.textPercentGift.text);
        string printed = Printed();
        // The character class [^$] matches newlines too, so the pattern checks the order of these
        // lines anywhere in the trace.
        Assert.Matches("sound: Perfect[^$]*leaderboard: score 1[^$]*sound: Win", printed);
        Assert.True(Canvas.objWin.activeInHierarchy);
        Canvas.BtnReload();
        // Reloading from the win panel leaves 4 cells on the grid, whereas Reload during play, in
        // the later test, drops the grid to one cell.
        Assert.Equal(4, Game.BtnGrid.Count);
    }

    [Fact]
    public void NextLoadsTheNextLevelUpTo240()
    {
        Launch();
        Open(1);
        Solve();
        int colour = CatColour();
        Do("click Next");
        Assert.Equal(2, Game.chooseLevel);
        Assert.False(Canvas.objWin.activeInHierarchy);
        Assert.NotEqual(colour, CatColour());

        // Progress totals 238, so PlayNow opens level 239 and Next reaches 240.
        Saved("LevelN1=60", "LevelN2=60", "LevelN3=60", "LevelN4=58");
        Launch();
        Do("click PlayNow");
        Solve();
        Do("click Next");
        Assert.Equal(240, Game.chooseLevel);
        Solve();
        Do("click Next");
        // Next after the last level returns to the pack 4 list instead of loading a level.
        Assert.True(Canvas.objLevel4.activeInHierarchy && !Canvas.objGamePlay.activeInHierarchy);
    }

    [Fact]
    public void AGiftOpensAtItsMilestoneAndLocksNext()
    {
        Saved("LevelN1=5");
        Launch();
        Open(6);
        Printed();
        Solve();
        // Level 6 is the first gift milestone, so winning it opens the gift and blurs Next.
        Assert.True(Canvas.objGiftOpen.activeInHierarchy && Canvas.blurNext.activeSelf);
        // The gift is recorded as GiftN1=6 and adds 100 hints to the 300.
        Assert.Equal((6, 400), (Pref("GiftN1"), Pref("Hint")));
        Assert.Contains("sound: Gift", Printed());
        Do("click Next");
        // While the gift is open, Next does not advance and the level stays 6.
        Assert.Equal(6, Game.chooseLevel);
        Do("back");
        // Closing the gift with back resets the percent: progress 6 sits exactly on the milestone,
        // so (6 − 6) / 8 = 0%.
        Assert.Equal("0%", Canvas.textPercentGift.text);
        Assert.False(Canvas.objGiftOpen.activeSelf || Canvas.blurNext.activeSelf);
        Do("click Next");
        Assert.Equal(7, Game.chooseLevel);
    }

    [Fact]
    public void HintsDrawFiveStepsMoreEachTimeOrOpenTheShop()
    {
        Saved("LevelN1=19");
        Launch();
        Open(20);
        Tap(Path(20)[1]);
        Do("click Hint");
        // Each hint costs 50. The first one resets the path to the start cell and marks 6 cells.
        Assert.Equal((250, 1, 6), (Pref("Hint"), Game.BtnGrid.Count, HintMarks()));
        Do("click Hint");
        Assert.Equal((200, 8), (Pref("Hint"), HintMarks()));
        PlayerPrefs.SetInt("Hint", 49);
        // With 49 hints, fewer than the 50 a hint costs, the shop opens and nothing is spent.
        Do("click Hint");
        Assert.True(Canvas.objShopPanel.activeInHierarchy);
        Assert.Equal(49, Pref("Hint"));
    }

    [Fact]
    public void ReloadRestartsTheLevel()
    {
        Launch();
        Open(1);
        Tap(Path(1)[1]);
        Tap(Path(1)[2]);
        Printed();
        Do("click Reload");
        Assert.Single(Game.BtnGrid);
        Assert.Contains("event: 1_PlayLevel_1", Printed());
    }

    [Fact]
    public void PauseStopsTimeAndBackToMenuOpensThePackList()
    {
        Launch();
        Do("click Pause");
        Assert.True(Canvas.objPauseStartGame.activeInHierarchy && !Canvas.objPauseGamePlay.activeSelf);
        // Pausing on the title screen uses the start-screen pause panel and sets timeScale to 0.
        Assert.Equal(0, Time.timeScale);
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Canvas.objPause.activeSelf);
        Open(1);
        Do("click Pause");
        Assert.True(Canvas.objPauseGamePlay.activeInHierarchy && !Canvas.objPauseStartGame.activeSelf);
        Do("click BackToMenu");
        // BackToMenu during play returns to pack 1's list, since level 1 was opened, and it
        // restores time.
        Assert.True(Canvas.objLevel1.activeInHierarchy && !Canvas.objGamePlay.activeSelf && !Canvas.objPause.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheShopStopsTimeAndPurchasesEndUnpaid()
    {
        Launch();
        ManagerShop shop = ManagerShop.Instance;
        Open(1);
        Do("click Shop");
        Assert.Equal(0, Time.timeScale);
        Do("click Coin2");
        // Buying Coin2 through the button ends as cancelled, so the hint count stays at 300.
        Assert.Equal(("Purchase Cancelled", 300), (shop.ProcessingText.text, Pref("Hint")));
        Do("click CloseProcessing");
        Assert.False(shop.objProcessingShop.activeSelf);
        shop.BuyCoinSucess(2);
        // A completed Coin2 purchase credits 1600: 300 + 1600 = 1900.
        Assert.Equal((1900, "You got 1600 coin"), (Pref("Hint"), shop.reciveTextNotAds.text));
        Assert.True(shop.objNotAds.activeSelf && !shop.objProcessingShop.activeSelf);
        shop.BuyCoinSucess(5);
        Assert.True(shop.objAds.activeSelf && !shop.objNotAds.activeSelf);
        // Coin5 adds 250 (1900 + 2150) and sets Ads=1. It shows the Ads reward panel rather than
        // the NotAds one.
        Assert.Equal((2150, 1, "You got 250 coin"), (Pref("Hint"), Pref("Ads"), shop.reciveTextAds.text));
        Do("click OK");
        Assert.False(shop.objRecivePanel.activeSelf);
        Do("click CloseShop");
        Assert.False(Canvas.objShopPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ARewardedVideoGivesHintsThenWaitsForTheTimer()
    {
        Launch();
        Open(1);
        Do("remote timeReward 2");
        // Sleeping 2.1 s lets the 2-second reward timer run out, so the video becomes available.
        System.Threading.Thread.Sleep(2100);
        Do("click Video");
        Assert.Equal((325, "You got 25 coin"), (Pref("Hint"), ManagerShop.Instance.reciveTextNotAds.text));
        Assert.True(ManagerShop.Instance.blurRewardVideo.activeSelf);
        Do("click OK");
        Printed();
        Do("click Video");
        // A second video before the timer passes gives nothing and shows no ad.
        Assert.Equal(325, Pref("Hint"));
        Assert.DoesNotContain("ad:", Printed());
        Solve();
        Assert.True(ManagerShop.Instance.blurRewardVideo.activeSelf);
        Do("remote timeReward 0", "click Next");
        // With the timer at zero, the blur clears on the next level.
        Assert.False(ManagerShop.Instance.blurRewardVideo.activeSelf);
    }

    [Fact]
    public void MusicAndSoundTogglesAreSavedAndFollowTheScreen()
    {
        Launch();
        ManagerMusic music = ManagerMusic.Instance;
        Do("click Pause", "click Music");
        Assert.False(music.backGround.isPlaying || music.backGroundGamePlay.isPlaying);
        Assert.True(music.transMusic.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, Pref("Music"));
        Do("click Sound", "click Resume");
        Assert.Equal(0, Pref("Sound"));
        Printed();
        Open(1);
        Tap(Path(1)[1]);
        // With sound off, neither the tap nor the click sounds are printed.
        Assert.DoesNotContain("sound:", Printed());
        Do("click Pause", "click Sound", "click Music", "click Resume");
        // Turning music back on during play starts the gameplay track, not the menu one.
        Assert.True(music.backGroundGamePlay.isPlaying && !music.backGround.isPlaying);
        Tap(Path(1)[2]);
        Assert.Matches("sound: Click[^$]*sound: Move", Printed());
    }

    [Fact]
    public void RemoteValuesReplaceTheDefaultIntervals()
    {
        Launch();
        // Defaults before any remote values: 90 and 60 for the two ad intervals and 120 for the
        // reward timer.
        Assert.Equal((90f, 60f, 120f), (Canvas.timeAds1, Canvas.timeAds2, ManagerShop.Instance.timerReward));
        Do("remote timeAds2 5", "remote timeReward 7");
        // Only the remote values that were named change; timeAds1 keeps 90.
        Assert.Equal((90f, 5f, 7f), (Canvas.timeAds1, Canvas.timeAds2, ManagerShop.Instance.timerReward));
    }

    [Fact]
    public void AnInterstitialShowsAfterTheWinFlight()
    {
        Saved("LevelN1=6");
        Launch();
        Open(7);
        Printed();
        Solve();
        // Winning level 7 shows an interstitial between the Perfect and Win sounds.
        Assert.Matches("sound: Perfect[^$]*ad: interstitial shown[^$]*sound: Win", Printed());
    }

    [Fact]
    public void TheBackKeyTakesTheNewestPanelsAction()
    {
        Launch();
        Do("back");
        // Back on the title screen opens the leave dialog, and a second back closes it.
        Assert.True(Canvas.objLeave.activeSelf);
        Do("back");
        Assert.False(Canvas.objLeave.activeSelf);
        Do("click Start", "back");
        Assert.True(Canvas.objStart.activeSelf && !Canvas.objMenu.activeSelf);
        Do("click Start", "click Pack1", "back");
        Assert.True(Canvas.objMenu.activeSelf && !Canvas.objLevel.activeSelf);
        Do("click Pack1", "click 01", "back");
        Assert.True(Canvas.objPause.activeSelf);
        Do("back");
        Assert.False(Canvas.objPause.activeSelf);
        Do("click Shop", "click Coin1", "back");
        // Back closes the purchase processing panel.
        Assert.False(ManagerShop.Instance.objProcessingShop.activeSelf);
        ManagerShop.Instance.BuyCoinSucess(1);
        Do("back");
        // With both the reward panel and the shop open, back closes only the newer one, the reward
        // panel.
        Assert.False(ManagerShop.Instance.objRecivePanel.activeSelf);
        Assert.True(Canvas.objShopPanel.activeSelf);
        Do("back");
        Assert.False(Canvas.objShopPanel.activeSelf);
        Solve();
        Do("back");
        // Back on the win panel acts like Next and loads level 2.
        Assert.Equal(2, Game.chooseLevel);
    }

    [Fact]
    public void TheLeaveDialogQuitsOrStays()
    {
        Launch();
        Do("back", "click Stay");
        // Stay closes the dialog without quitting, and Quit sets the player's quit flag.
        Assert.False(Canvas.objLeave.activeSelf || player.quit);
        Do("back", "click Quit");
        Assert.True(player.quit);
    }

    [Fact]
    public void ARatingMilestoneOpensTheRatingPanelAndSocialButtonsPost()
    {
        Saved("LevelN1=14");
        Launch();
        Open(15);
        Solve();
        // Winning level 15 with no rating saved shows the rating panel in place of the win panel.
        Assert.True(Canvas.objRatting.activeSelf && !Canvas.objWin.activeSelf);
        Printed();
        Do("click OK");
        Assert.Equal(1, Pref("Ratting"));
        Assert.True(Canvas.objWin.activeSelf && !Canvas.objRatting.activeSelf);
        Do("click Share", "click Leaderboard");
        // The clicks on OK, Share and Leaderboard each log their event before their action, and in
        // this order.
        Assert.Matches("event: 1_OkRate[^$]*event: 1_BtnRating[^$]*rating: the store page opens[^$]*event: 1_ShareFacebook[^$]*share:[^$]*event: 1_LeaderBroad[^$]*leaderboard: the board opens", Printed());
    }

    [Fact]
    public void TheDesignersToolsFindReadAndSkipHints()
    {
        Saved("LevelN1=19");
        Launch();
        Do("tt 20");
        string printed = Printed();
        // The line starting with "0-" is the found route. TrimEnd drops the trailing dash so that
        // Split leaves no empty entry for int.Parse.
        int[] found = printed.Split('\n').First(l => l.StartsWith("0-")).TrimEnd('-').Split('-').Select(int.Parse).ToArray();
        Transform level = Game.objLevel[19].transform;
        Assert.Equal(Enumerable.Range(0, 8), found.OrderBy(i => i));
        // Zip pairs each cell with the one before it, so every step of the found route must be
        // exactly one unit long.
        Assert.All(found.Skip(1).Zip(found), pair => Assert.Equal(1f, Vector2.Distance(level.GetChild(pair.First).localPosition, level.GetChild(pair.Second).localPosition)));
        Assert.Contains("xxx___", printed);

        Open(20);
        Tap(Path(20)[1]);
        Do("click ReadHint");
        // ReadHint prints the first two numbers of the level's hint string, each followed by a
        // dash.
        Assert.Contains("\n" + string.Join("-", level.GetComponent<Hint>().hint.Split('-').Take(2)) + "-\n", Printed());

        Launch("Manager.designHint=true");
        Open(20);
        Assert.Empty(Game.SuggestHint);
        Launch("Manager.isTestHint=true");
        Open(20);
        Do("click Hint");
        Assert.Equal(8, HintMarks());
        Launch("ManagerCanvas.isResetDatat=true");
        // Resetting data clears progress and restores the 300 starting hints, checked here as 250
        // + 50.
        Assert.Equal((0, 250), (Pref("LevelN1"), Pref("Hint") - 50));
        Launch("ManagerCanvas.isUnlockLevel=true");
        // Unlocking fills all four packs: 4 × 60 = 240.
        Assert.Equal(240, new[] { "LevelN1", "LevelN2", "LevelN3", "LevelN4" }.Sum(Pref));
    }
}

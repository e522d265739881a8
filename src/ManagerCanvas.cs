/*
 * Drives the menus, level select, gameplay overlays, shop, gift, rating and quit panels of a
 * 240-level game split into four packs of 60, and keeps per-pack progress in PlayerPrefs. Awake
 * seeds the saved keys. Start then wires the button fields, builds the level lists from the scene
 * hierarchy and fills their labels, in that order, because labels and lock states index into those
 * lists. Navigation buttons only set a direction code on panelEffect and show panelFade, and the
 * matching Control methods swap the screens. A win updates pack progress, gift milestones and the
 * rating prompt before the win panel appears, while ShowAds limits interstitials by call count and
 * elapsed time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ManagerCanvas : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance; other components reach the canvas
    /// through it.
    /// </summary>
    public static ManagerCanvas Instance;
    /// <summary>
    /// Prefixed to every analytics event name posted through FBAPI, so events can be told apart per
    /// build.
    /// </summary>
    public int vesion;

    /// <summary>
    /// Minimum number of seconds between interstitials checked by ShowAds. It starts at 10 and is
    /// replaced by timeAds1 or timeAds2 once SetTimeDelayShow runs.
    /// </summary>
    private float timeDelayShow = 10;
    /// <summary>
    /// When set, Awake marks all 60 levels of every pack as cleared.
    /// </summary>
    public bool isUnlockLevel;
    /// <summary>
    /// When set, Awake deletes all PlayerPrefs before reseeding the defaults.
    /// </summary>
    public bool isResetDatat;
    public Text amoutStar;
    private int indexAmountStar;
    public Text textHint;
    public Button btnMenu;
    public Button btnBackMenuPack;
    public Button btnMenuPack1;
    public Button btnMenuPack2;
    public Button btnMenuPack3;
    public Button btnMenuPack4;
    public Button btnBackLevel;
    public Button btnBackMenuFromGamePlay;
    public Button btnEnbPauseGamePlay;
    public Button btnEnbPauseStartGame;
    public Button btnDisPause;
    public Button btnPlayNow;
    public Button btnReload;
    public Button btnShop;
    public Button btnPlusShop;
    public Button btnOutShop;


    public Button btnOkGift;
    public Text text1;
    public Text text2;
    public Text text3;
    public Text text4;
    public GameObject objWin;
    public float defaultTimeAds1;
    public float defaultTimeAds2;
    public float timeAds1;
    public float timeAds2;
    /// <summary>
    /// Start of the current ad interval. LoadLevel(int) resets it, and so does each shown
    /// interstitial.
    /// </summary>
    private DateTime currentBegin;
    private DateTime currentDate;
    private double seconds;
    /// <summary>
    /// Value of indexCurrentAds at the last shown interstitial. ShowAds only checks again once the
    /// counter has moved at least two past it.
    /// </summary>
    private int indexCheckAds;
    private int indexCurrentAds = 1;

    public PanelEffect panelEffect;
    public GameObject objStart;
    public GameObject objMenu;
    public GameObject objLevel;
    public GameObject objLevel1;
    public GameObject objLevel2;
    public GameObject objLevel3;
    public GameObject objLevel4;
    public GameObject objGamePlay;
    public GameObject panelFade;
    /// <summary>
    /// Every level button of all four packs in pack order, so Level[i] is global level i + 1.
    /// LevelN1 to LevelN4 hold the same buttons per pack, with pack-local index i meaning level i +
    /// 1 of that pack.
    /// </summary>
    public List<GameObject> Level = new List<GameObject>();
    public List<GameObject> LevelN1 = new List<GameObject>();
    public List<GameObject> LevelN2 = new List<GameObject>();
    public List<GameObject> LevelN3 = new List<GameObject>();
    public List<GameObject> LevelN4 = new List<GameObject>();
    private int indexValuePlayNow;
    public Transform transLevel1;
    public Transform transLevel2;
    public Transform transLevel3;
    public Transform transLevel4;
    /// <summary>
    /// Global level number from 1 to 240. Pack p covers 60 * (p - 1) + 1 to 60 * p, so global 73 is
    /// level 13 of pack 2.
    /// </summary>
    private int indexLevel;
    /// <summary>
    /// Set at a win so that BtnReload is ignored until a new level is loaded, or until SetNextLevel
    /// or EndGoFly clears it.
    /// </summary>
    public bool lockControl;
    private bool isFirstAds;
    public GameObject objGoPerfect;
    public GameObject objPause;
    public GameObject objPauseGamePlay;
    public GameObject objPauseStartGame;
    public Text textLevel;
    public Text textMenu1;
    public Text textMenu2;
    public Text textMenu3;
    public Text textMenu4;
    public Text textStarMenu1;
    public Text textStarMenu2;
    public Text textStarMenu3;
    public Text textStarMenu4;
    public GameObject objShopPanel;
    public Animator animShop;
    private int indexRandomShop;
    public ManagerShop managerShop;
    public Text namelevelGamePlaytext;

    /// <summary>
    /// Pack titles shared by the menu buttons, the level-select header and the in-game label.
    /// </summary>
    private string nameMenu1 = "Exercise";
    private string nameMenu2 = "Beginner";
    private string nameMenu3 = "Advanced";
    private string nameMenu4 = "Master";

    public Text textPercentGift;
    private float percentCurrent;
    private string stringLevelSave;
    /// <summary>
    /// Set when a gift has just opened, so SetPercentGift leaves the percent text alone.
    /// SetCloseGift clears it.
    /// </summary>
    private bool isNotPercent;
    public GameObject objGiftOpen;
    public GameObject objGiftTextNotOpen;
    public GameObject blurNext;
    /// <summary>
    /// True while a gift panel is open; NextLevel does nothing until SetCloseGift clears it.
    /// </summary>
    private bool lockNextBtn;
    /// <summary>
    /// Must be true for SetCloseGift to close the gift; nothing here sets it.
    /// </summary>
    public bool isRecived;

    public GameObject objRatting;
    public GameObject objIntroLevel1;
    public GameObject objIntroLevel2;
    public GameObject objLeave;

    private void Awake()
    {
        // Each of the following keys is written only when missing, so existing progress survives
        // and a fresh install starts with 0 everywhere except 300 hints.
        Instance = this;
        if (isResetDatat)
        {
            // Runs before the seeding below, so a reset ends with the same defaults as a fresh
            // install.
            PlayerPrefs.DeleteAll();
        }

        if (!PlayerPrefs.HasKey("Ratting"))
        {
            PlayerPrefs.SetInt("Ratting", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("TopStar"))
        {
            PlayerPrefs.SetInt("TopStar", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("Ads"))
        {
            PlayerPrefs.SetInt("Ads", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("Hint"))
        {
            PlayerPrefs.SetInt("Hint", 300);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("GiftN1"))
        {
            PlayerPrefs.SetInt("GiftN1", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("GiftN2"))
        {
            PlayerPrefs.SetInt("GiftN2", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("GiftN3"))
        {
            PlayerPrefs.SetInt("GiftN3", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("GiftN4"))
        {
            PlayerPrefs.SetInt("GiftN4", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("LevelN1"))
        {
            PlayerPrefs.SetInt("LevelN1", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("LevelN2"))
        {
            PlayerPrefs.SetInt("LevelN2", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("LevelN3"))
        {
            PlayerPrefs.SetInt("LevelN3", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("LevelN4"))
        {
            PlayerPrefs.SetInt("LevelN4", 0);
            PlayerPrefs.Save();
        }

        // Runs after seeding, so the value 60 overwrites any progress that was just seeded or
        // already saved.
        if (isUnlockLevel)
        {
            SetUnLockAllLevel();
        }
    }

    public void MathAmountStar()
    {
        // Each LevelN key counts the levels cleared in its pack, one star each, so the total
        // ranges from 0 to 240.
        indexAmountStar = PlayerPrefs.GetInt("LevelN1") + PlayerPrefs.GetInt("LevelN2") + PlayerPrefs.GetInt("LevelN3") +
                          PlayerPrefs.GetInt("LevelN4");
        amoutStar.text = indexAmountStar.ToString();
    }

    public void SetTextHint()
    {
        textHint.text = PlayerPrefs.GetInt("Hint").ToString();
    }

    /// <summary>
    /// Subtracts without clamping and saves before refreshing the label, so the stored count and
    /// the text stay equal.
    /// </summary>
    public void SetTextHint(int minus)
    {
        PlayerPrefs.SetInt("Hint", PlayerPrefs.GetInt("Hint") - minus);
        PlayerPrefs.Save();
        textHint.text = PlayerPrefs.GetInt("Hint").ToString();
    }

    public void SetTextHintPlus(int plus)
    {
        PlayerPrefs.SetInt("Hint", PlayerPrefs.GetInt("Hint") + plus);
        PlayerPrefs.Save();
        textHint.text = PlayerPrefs.GetInt("Hint").ToString();
    }

    private void SetUnLockAllLevel()
    {
        PlayerPrefs.SetInt("LevelN1", 60);
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("LevelN2", 60);
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("LevelN3", 60);
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("LevelN4", 60);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Adds a second listener to the same buttons that Start wires, so one click plays the button
    /// sound and also runs the action. Unity invokes the listeners in the order they were added.
    /// </summary>
    private void SetSound()
    {
        btnMenu.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
       btnBackMenuPack.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
       btnMenuPack1.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
       btnMenuPack2.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
       btnMenuPack3.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
       btnMenuPack4.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
       btnBackLevel.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
       btnBackMenuFromGamePlay.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
       btnEnbPauseGamePlay.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
      btnEnbPauseStartGame.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
      btnDisPause.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
      btnPlayNow.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
      btnReload.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
     btnShop.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
     btnPlusShop.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
     btnOutShop.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
     btnOkGift.onClick.AddListener(delegate
        {
            ManagerMusic.Instance.ButtonSound();
        });
    }


    /// <summary>
    /// Listeners are added here rather than in the inspector. Calling Start again would register
    /// each action twice.
    /// </summary>
    private void Start()
    {
        btnMenu.onClick.AddListener(delegate { MenuGame(); });
        btnBackMenuPack.onClick.AddListener(delegate { BackMenuPackGame(); });
        btnMenuPack1.onClick.AddListener(delegate { MenuPackGame(1); });
        btnMenuPack2.onClick.AddListener(delegate { MenuPackGame(2); });
        btnMenuPack3.onClick.AddListener(delegate { MenuPackGame(3); });
        btnMenuPack4.onClick.AddListener(delegate { MenuPackGame(4); });
        btnBackLevel.onClick.AddListener(delegate { BackLevelGame(); });
        btnBackMenuFromGamePlay.onClick.AddListener(delegate { BackLevelGameFromGamePlay(); });
        btnEnbPauseGamePlay.onClick.AddListener(delegate { SetOpenPause(true); });
        btnEnbPauseStartGame.onClick.AddListener(delegate { SetOpenPause(false); });
        btnDisPause.onClick.AddListener(delegate { SetDisPause(); });
        btnPlayNow.onClick.AddListener(delegate { PlayNow(); });
        btnReload.onClick.AddListener(delegate { BtnReload(); });
        btnShop.onClick.AddListener(delegate { EnbShop(); });
        btnPlusShop.onClick.AddListener(delegate { EnbShop(); });
        btnOutShop.onClick.AddListener(delegate { OutShop(); });
        btnOkGift.onClick.AddListener(delegate { SetCloseGift(); });
        SetSound();
        // SetAddList must fill the lists before SetLevelIndex reads them, and before
        // SetUnLockLevel is first reached from MenuPackControl or BackLevelControlFromGamePlay.
        SetAddList();
        SetLevelIndex();
        SetTextMenu();
        SetStarMenu();
        SetTextHint();
        // Subscribing keeps the ad timings current when new remote values arrive, and the direct
        // call below sets them immediately from cached values or the inspector defaults.
        RemoteSettings.Updated += HandleRemoteSettingsUpdate;
        HandleRemoteSettingsUpdate();
    }

    private void HandleRemoteSettingsUpdate()
    {
        // GetFloat returns the given default when the key is absent, so the defaults apply until a
        // remote value exists.
        timeAds1 = RemoteSettings.GetFloat("timeAds1", defaultTimeAds1);
        timeAds2 = RemoteSettings.GetFloat("timeAds2", defaultTimeAds2);
        ManagerShop.Instance.timerReward = RemoteSettings.GetFloat("timeReward",ManagerShop.Instance.defaultTimerReward);
    }

    public void NextLevel()
    {
        // An open gift blocks advancing until it is closed.
        if (lockNextBtn)
        {
            
        }
        else
        {
            indexLevel++;
            // After the last level, 240, the counter reaches 241 and the player returns to level
            // select. BackLevelControlFromGamePlay then shows pack 4, because 241 falls past its
            // last branch.
            if (indexLevel > 240)
            {
                BackLevelGameFromGamePlay();
            }
            else
            {
                objWin.SetActive(false);
                Manager.Instance.NextLevel();
            }
        }
    }

    /// <summary>
    /// Picks the ad interval by total stars: below 8 stars timeAds1 applies, otherwise timeAds2.
    /// </summary>
    private void SetTimeDelayShow()
    {
        indexAmountStar = PlayerPrefs.GetInt("LevelN1") + PlayerPrefs.GetInt("LevelN2") + PlayerPrefs.GetInt("LevelN3") +
                          PlayerPrefs.GetInt("LevelN4");
        if (indexAmountStar < 8)
        {
            timeDelayShow = timeAds1;
        }
        else
        {
            timeDelayShow = timeAds2;
        }
    }

    /// <summary>
    /// Converts the global level to a pack-local number and stores it only when it beats the pack's
    /// saved count. Global 73 is stored as LevelN2 = 13 if LevelN2 was below 13, and replaying an
    /// earlier level leaves the count as it is.
    /// </summary>
    public void WinPanel()
    {
        if (indexLevel <= 60)
        {
            if (indexLevel > PlayerPrefs.GetInt("LevelN1"))
            {
                PlayerPrefs.SetInt("LevelN1", indexLevel);
                PlayerPrefs.Save();
            }
        }
        else if (indexLevel <= 120)
        {
            if (indexLevel - 60 > PlayerPrefs.GetInt("LevelN2"))
            {
                PlayerPrefs.SetInt("LevelN2", indexLevel - 60);
                PlayerPrefs.Save();
            }
        }
        else if (indexLevel <= 180)
        {
            if (indexLevel - 120 > PlayerPrefs.GetInt("LevelN3"))
            {
                PlayerPrefs.SetInt("LevelN3", indexLevel - 120);
                PlayerPrefs.Save();
            }
        }
        else if (indexLevel <= 240)
        {
            if (indexLevel - 180 > PlayerPrefs.GetInt("LevelN4"))
            {
                PlayerPrefs.SetInt("LevelN4", indexLevel - 180);
                PlayerPrefs.Save();
            }
        }

        // Runs after the progress update, because SetPercentGift compares the new saved count with
        // indexLevel to decide whether this win reached a new furthest level.
        SetPercentGift(Manager.Instance.chooseLevel);
        lockControl = true;
        managerShop.CheckRewardVideo();
        // Invoke finds the method by its name string, so renaming DelayPerfect silently stops the
        // win sequence.
        Invoke("DelayPerfect", 0.3f);
    }

    /// <summary>
    /// Only shows ads while the Ads key is 0 and the level is above 4. Each call raises the
    /// counter, and an interstitial is shown only when the counter is at least two past the last
    /// shown one, more than timeDelayShow seconds have passed since currentBegin, and one is
    /// loaded. For example, with the last ad at count 2, a call at count 3 is skipped and one at
    /// count 4 is checked.
    /// </summary>
    public void ShowAds()
    {
        if (PlayerPrefs.GetInt("Ads") == 0 && indexLevel > 4)
        {
            indexCurrentAds++;
            if (indexCurrentAds > indexCheckAds + 1)
            {
                currentDate = System.DateTime.Now;
                // If currentBegin was never set, it holds DateTime's default value, so the elapsed
                // time is very large and the time condition passes.
                long elapsedTicks = currentDate.Ticks - currentBegin.Ticks;
                TimeSpan elapsedSpan = new TimeSpan(elapsedTicks);
                seconds = elapsedSpan.TotalSeconds;
                text4.text = seconds.ToString();
                if (seconds > timeDelayShow && AdmodADS.Instance.interstitial.IsLoaded())
                {
                    seconds = 0;
                    currentBegin = currentDate;
                    indexCheckAds = indexCurrentAds;
                    AdmodADS.Instance.ShowFullBaner();
                }

                // Updated after the check, so a change in star total affects only the next ad
                // decision.
                SetTimeDelayShow();
            }
        }
    }

    private void DelayPerfect()
    {
        SetPerfectFly();
    }

    /// <summary>
    /// Deactivating before reactivating restarts the object, so its OnEnable-driven behaviour runs
    /// again. Child 0 is shown and child 1 hidden, the reverse of SetGoFly, and indexKey 1 marks
    /// this as the win variant.
    /// </summary>
    private void SetPerfectFly()
    {
        objGoPerfect.SetActive(false);
        objGoPerfect.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        objGoPerfect.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        objGoPerfect.GetComponent<Perfect>().indexKey = 1;
        objGoPerfect.SetActive(true);
        ManagerMusic.Instance.PerfectSound();
    }

    /// <summary>
    /// Stores the current star total as TopStar before the leaderboard call, then chooses between
    /// the rating prompt and the win panel.
    /// </summary>
    public void EndPerfectFly()
    {
        indexAmountStar = PlayerPrefs.GetInt("LevelN1") + PlayerPrefs.GetInt("LevelN2") + PlayerPrefs.GetInt("LevelN3") +
                          PlayerPrefs.GetInt("LevelN4");
        PlayerPrefs.SetInt("TopStar", indexAmountStar);
        PlayerPrefs.Save();
        LeaderboardAndroid.Instance.AddScoreToLeaderboard_Custom();

        // At exactly 15, 50 or 100 stars, with no rating given yet, the rating panel replaces the
        // win panel. LaterRatting or OkRattingPanel shows the win panel one second later.
        if (indexAmountStar == 15 || indexAmountStar == 50 || indexAmountStar == 100)
        {
            if (PlayerPrefs.GetInt("Ratting") == 0)
            {
                OpenRatting();
                return;
            }
            ManagerMusic.Instance.WinSound();
            objWin.SetActive(true);
            return;
        }
        ManagerMusic.Instance.WinSound();
        objWin.SetActive(true);
    }

    /// <summary>
    /// Like the other navigation handlers, this only stores a direction code and shows the fade
    /// panel. MenuControl performs the screen change for code 1.
    /// </summary>
    public void MenuGame()
    {
        panelEffect.indexDir = 1;
        panelFade.SetActive(true);
    }

    public void MenuControl()
    {
        objStart.SetActive(false);
        objMenu.SetActive(true);
    }

    /// <summary>
    /// Codes per pack are 2, -2, -3 and -4, the same values MenuPackControl switches on. The header
    /// text is set before the fade. Any other index does nothing.
    /// </summary>
    public void MenuPackGame(int index)
    {
        switch (index)
        {
            case 1:
            {
                textLevel.text = nameMenu1;
                panelEffect.indexDir = 2;
                panelFade.SetActive(true);
            }
                break;
            case 2:
            {
                textLevel.text = nameMenu2;
                panelEffect.indexDir = -2;
                panelFade.SetActive(true);
            }
                break;
            case 3:
            {
                textLevel.text = nameMenu3;
                panelEffect.indexDir = -3;
                panelFade.SetActive(true);
            }
                break;
            case 4:
            {
                textLevel.text = nameMenu4;
                panelEffect.indexDir = -4;
                panelFade.SetActive(true);
            }
                break;
        }
    }

    /// <summary>
    /// Refreshes lock states each time a pack opens, so progress made since the last visit shows.
    /// An index outside the four codes opens the level screen with no pack panel active.
    /// </summary>
    public void MenuPackControl(int index)
    {
        objMenu.SetActive(false);
        objLevel.SetActive(true);
        SetUnLockLevel();
        switch (index)
        {
            case 2:
            {
                objLevel1.SetActive(true);
            }
                break;
            case -2:
            {
                objLevel2.SetActive(true);
            }
                break;
            case -3:
            {
                objLevel3.SetActive(true);
            }
                break;
            case -4:
            {
                objLevel4.SetActive(true);
            }
                break;
        }
    }

    public void BackMenuPackGame()
    {
        panelEffect.indexDir = 3;
        panelFade.SetActive(true);
    }

    public void BackMenuPackControl()
    {
        objStart.SetActive(true);
        objMenu.SetActive(false);
    }

    public void PlayNow()
    {
        panelEffect.indexDir = 7;
        panelFade.SetActive(true);
    }

    /// <summary>
    /// Starts at the first unfinished level and bypasses the level-select screen, using the int
    /// overload of LoadLevel.
    /// </summary>
    public void PlayNowControl()
    {
        objStart.SetActive(false);
        Invoke("SetGoFly", 0.5f);
        lockControl = false;
        LoadLevel(ChooseLevelPlayNow());
    }

    /// <summary>
    /// Returns the global number of the first uncleared level in the first unfinished pack. With
    /// LevelN1 = 60 and LevelN2 = 12, the result is 60 + 12 + 1 = 73. With all four packs at 60,
    /// the last level, 240, is returned.
    /// </summary>
    private int ChooseLevelPlayNow()
    {
        if (PlayerPrefs.GetInt("LevelN1") < 60)
        {
            indexValuePlayNow = PlayerPrefs.GetInt("LevelN1") + 1;
        }
        else
        {
            if (PlayerPrefs.GetInt("LevelN2") < 60)
            {
                indexValuePlayNow = PlayerPrefs.GetInt("LevelN2") + 60 + 1;
            }
            else
            {
                if (PlayerPrefs.GetInt("LevelN3") < 60)
                {
                    indexValuePlayNow = PlayerPrefs.GetInt("LevelN3") + 120 + 1;
                }
                else
                {
                    if (PlayerPrefs.GetInt("LevelN4") < 60)
                    {
                        indexValuePlayNow = PlayerPrefs.GetInt("LevelN4") + 180 + 1;
                    }
                    else
                    {
                        indexValuePlayNow = 240;
                    }
                }
            }
        }

        return indexValuePlayNow;
    }

    public void BackLevelGame()
    {
        panelEffect.indexDir = 4;
        panelFade.SetActive(true);
    }

    public void BackLevelControl()
    {
        objMenu.SetActive(true);
        objLevel1.SetActive(false);
        objLevel2.SetActive(false);
        objLevel3.SetActive(false);
        objLevel4.SetActive(false);
        objLevel.SetActive(false);
    }

    /// <summary>
    /// Restores normal time first, since this is reachable from the pause panel, where the time
    /// scale is 0.
    /// </summary>
    public void BackLevelGameFromGamePlay()
    {
        Time.timeScale = 1;
        panelEffect.indexDir = 6;
        panelFade.SetActive(true);
    }

    /// <summary>
    /// Hides gameplay, clears pause and win, resets the level through Manager, swaps the music
    /// back, and reopens the level-select panel of the pack that holds indexLevel.
    /// </summary>
    public void BackLevelControlFromGamePlay()
    {
        objGamePlay.SetActive(false);
        SetDisPause();
        objWin.SetActive(false);
        Manager.Instance.SetDisLevel();
        Manager.Instance.SetCatBody(1);
        SetUnLockLevel();
        ManagerMusic.Instance.BackGroundGamePlay(false);
        ManagerMusic.Instance.BackGround(true);
        if (indexLevel <= 60)
        {
            textLevel.text = nameMenu1;
            objLevel1.SetActive(true);
        }
        else if (indexLevel <= 120)
        {
            textLevel.text = nameMenu2;
            objLevel2.SetActive(true);
        }
        else if (indexLevel <= 180)
        {
            textLevel.text = nameMenu3;
            objLevel3.SetActive(true);
        }
        else
        {
            textLevel.text = nameMenu4;
            objLevel4.SetActive(true);
        }

        objLevel.SetActive(true);
    }

    /// <summary>
    /// Walks each pack root as three children, each holding rows, each holding level buttons, and
    /// adds the buttons in that order. The traversal order is the level numbering, so reordering
    /// the hierarchy renumbers levels. Each pack must hold at least 60 buttons for the index checks
    /// in SetUnLockLevel.
    /// </summary>
    private void SetAddList()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < transLevel1.GetChild(i).childCount; j++)
            {
                for (int k = 0; k < transLevel1.GetChild(i).GetChild(j).childCount; k++)
                {
                    Level.Add(transLevel1.GetChild(i).GetChild(j).GetChild(k).gameObject);
                    LevelN1.Add(transLevel1.GetChild(i).GetChild(j).GetChild(k).gameObject);
                }
            }
        }

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < transLevel2.GetChild(i).childCount; j++)
            {
                for (int k = 0; k < transLevel2.GetChild(i).GetChild(j).childCount; k++)
                {
                    Level.Add(transLevel2.GetChild(i).GetChild(j).GetChild(k).gameObject);
                    LevelN2.Add(transLevel2.GetChild(i).GetChild(j).GetChild(k).gameObject);
                }
            }
        }

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < transLevel3.GetChild(i).childCount; j++)
            {
                for (int k = 0; k < transLevel3.GetChild(i).GetChild(j).childCount; k++)
                {
                    Level.Add(transLevel3.GetChild(i).GetChild(j).GetChild(k).gameObject);
                    LevelN3.Add(transLevel3.GetChild(i).GetChild(j).GetChild(k).gameObject);
                }
            }
        }

        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < transLevel4.GetChild(i).childCount; j++)
            {
                for (int k = 0; k < transLevel4.GetChild(i).GetChild(j).childCount; k++)
                {
                    Level.Add(transLevel4.GetChild(i).GetChild(j).GetChild(k).gameObject);
                    LevelN4.Add(transLevel4.GetChild(i).GetChild(j).GetChild(k).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Child 2 of a button shows the pack-local number, zero-padded below 10 so 1 to 9 read 01 to
    /// 09. Child 4 holds the global number from 1 upward, which LoadLevel(Text) parses, so it must
    /// stay plain digits.
    /// </summary>
    private void SetLevelIndex()
    {
        for (int i = 0; i < LevelN1.Count; i++)
        {
            if (i < 9)
            {
                LevelN1[i].transform.GetChild(2).GetComponent<Text>().text = "0" + (i + 1).ToString();
            }
            else
            {
                LevelN1[i].transform.GetChild(2).GetComponent<Text>().text = (i + 1).ToString();
            }
        }

        for (int i = 0; i < LevelN2.Count; i++)
        {
            if (i < 9)
            {
                LevelN2[i].transform.GetChild(2).GetComponent<Text>().text = "0" + (i + 1).ToString();
            }
            else
            {
                LevelN2[i].transform.GetChild(2).GetComponent<Text>().text = (i + 1).ToString();
            }
        }

        for (int i = 0; i < LevelN3.Count; i++)
        {
            if (i < 9)
            {
                LevelN3[i].transform.GetChild(2).GetComponent<Text>().text = "0" + (i + 1).ToString();
            }
            else
            {
                LevelN3[i].transform.GetChild(2).GetComponent<Text>().text = (i + 1).ToString();
            }
        }

        for (int i = 0; i < LevelN4.Count; i++)
        {
            if (i < 9)
            {
                LevelN4[i].transform.GetChild(2).GetComponent<Text>().text = "0" + (i + 1).ToString();
            }
            else
            {
                LevelN4[i].transform.GetChild(2).GetComponent<Text>().text = (i + 1).ToString();
            }
        }

        for (int i = 0; i < Level.Count; i++)
        {
            Level[i].transform.GetChild(4).GetComponent<Text>().text = (i + 1).ToString();
        }
    }

    /// <summary>
    /// Takes the global-number label of a clicked button. indexLevel is stored before the lock
    /// check, so it changes even when the level does not open. The level starts only when the
    /// button's lock overlay, child 3, is inactive, and LoadLevelControl then uses the stored
    /// number under code 5.
    /// </summary>
    public void LoadLevel(Text text)
    {
        indexLevel = int.Parse(text.text);

        if (!text.transform.parent.GetChild(3).gameObject.activeInHierarchy)
        {
            panelEffect.indexDir = 5;
            panelFade.SetActive(true);
        }
    }

    /// <summary>
    /// Used by Play Now. Unlike LoadLevelControl, this restarts the ad interval by setting
    /// currentBegin to now.
    /// </summary>
    public void LoadLevel(int index)
    {
        indexLevel = index;
        objGamePlay.SetActive(true);
        ManagerMusic.Instance.BackGround(false);
        ManagerMusic.Instance.BackGroundGamePlay(true);
        Invoke("SetGoFly", 0.5f);
        lockControl = false;
        Manager.Instance.LoadLevel(indexLevel);
        currentDate = System.DateTime.Now;
        currentBegin = currentDate;
        if (!isFirstAds)
        {
            isFirstAds = true;
        }
    }

    /// <summary>
    /// Hides every level-select panel before showing gameplay. Manager.LoadLevel receives the
    /// number set earlier by LoadLevel(Text).
    /// </summary>
    public void LoadLevelControl()
    {
        objLevel1.SetActive(false);
        objLevel2.SetActive(false);
        objLevel3.SetActive(false);
        objLevel4.SetActive(false);
        objLevel.SetActive(false);
        objGamePlay.SetActive(true);
        ManagerMusic.Instance.BackGround(false);
        ManagerMusic.Instance.BackGroundGamePlay(true);
        Invoke("SetGoFly", 0.5f);
        lockControl = false;
        Manager.Instance.LoadLevel(indexLevel);
    }

    public void SetNextLevel()
    {
        lockControl = false;
        SetGoFly();
    }

    /// <summary>
    /// Mirror of SetPerfectFly: child 1 is shown instead of child 0, and indexKey 2 marks the start
    /// variant. Callers reach it through Invoke("SetGoFly", 0.5f), so its name must not change.
    /// </summary>
    private void SetGoFly()
    {
        objGoPerfect.SetActive(false);
        objGoPerfect.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        objGoPerfect.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        objGoPerfect.GetComponent<Perfect>().indexKey = 2;
        objGoPerfect.SetActive(true);
    }

    public void EndGoFly()
    {
        lockControl = false;
    }

    /// <summary>
    /// Freezes the game through the time scale, then shows exactly one of the two pause variants,
    /// in game or on the start screen.
    /// </summary>
    public void SetOpenPause(bool isGamePlay)
    {
        Time.timeScale = 0;
        objPauseStartGame.SetActive(false);
        objPauseGamePlay.SetActive(false);
        if (isGamePlay)
        {
            objPauseGamePlay.SetActive(true);
        }
        else
        {
            objPauseStartGame.SetActive(true);
        }

        objPause.SetActive(true);
    }

    public void SetDisPause()
    {
        Time.timeScale = 1;
        objPause.SetActive(false);
    }


    /// <summary>
    /// For a pack with n cleared levels, buttons 0 to n - 1 lose the lock (child 3) and show child
    /// 1, and button n loses the lock and child 1 but shows child 0. Button n exists only while n
    /// &lt; 60, hence the guards. For example, LevelN2 = 5 unlocks the first five and marks the
    /// sixth as current.
    /// </summary>
    public void SetUnLockLevel()
    {
        for (int i = 0; i < PlayerPrefs.GetInt("LevelN1"); i++)
        {
            LevelN1[i].transform.GetChild(3).gameObject.SetActive(false);
            LevelN1[i].transform.GetChild(1).gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("LevelN1") < 60)
        {
            LevelN1[PlayerPrefs.GetInt("LevelN1")].transform.GetChild(3).gameObject.SetActive(false);
            LevelN1[PlayerPrefs.GetInt("LevelN1")].transform.GetChild(1).gameObject.SetActive(false);
            LevelN1[PlayerPrefs.GetInt("LevelN1")].transform.GetChild(0).gameObject.SetActive(true);
        }

        for (int i = 0; i < PlayerPrefs.GetInt("LevelN2"); i++)
        {
            LevelN2[i].transform.GetChild(3).gameObject.SetActive(false);
            LevelN2[i].transform.GetChild(1).gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("LevelN2") < 60)
        {
            LevelN2[PlayerPrefs.GetInt("LevelN2")].transform.GetChild(3).gameObject.SetActive(false);
            LevelN2[PlayerPrefs.GetInt("LevelN2")].transform.GetChild(1).gameObject.SetActive(false);
            LevelN2[PlayerPrefs.GetInt("LevelN2")].transform.GetChild(0).gameObject.SetActive(true);
        }

        for (int i = 0; i < PlayerPrefs.GetInt("LevelN3"); i++)
        {
            LevelN3[i].transform.GetChild(3).gameObject.SetActive(false);
            LevelN3[i].transform.GetChild(1).gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("LevelN3") < 60)
        {
            LevelN3[PlayerPrefs.GetInt("LevelN3")].transform.GetChild(3).gameObject.SetActive(false);
            LevelN3[PlayerPrefs.GetInt("LevelN3")].transform.GetChild(1).gameObject.SetActive(false);
            LevelN3[PlayerPrefs.GetInt("LevelN3")].transform.GetChild(0).gameObject.SetActive(true);
        }

        for (int i = 0; i < PlayerPrefs.GetInt("LevelN4"); i++)
        {
            LevelN4[i].transform.GetChild(3).gameObject.SetActive(false);
            LevelN4[i].transform.GetChild(1).gameObject.SetActive(true);
        }

        if (PlayerPrefs.GetInt("LevelN4") < 60)
        {
            LevelN4[PlayerPrefs.GetInt("LevelN4")].transform.GetChild(3).gameObject.SetActive(false);
            LevelN4[PlayerPrefs.GetInt("LevelN4")].transform.GetChild(1).gameObject.SetActive(false);
            LevelN4[PlayerPrefs.GetInt("LevelN4")].transform.GetChild(0).gameObject.SetActive(true);
        }

        // The gift levels 6, 14, 22, 30, 38, 44 and 52 are numbered from 1, so their buttons sit
        // at list index i - 1. The marker under child 3 is turned on in all four packs.
        for (int i = 0; i < 60; i++)
        {
            // The loop index i is the pack-local level number here, which is why the button at i -
            // 1 is used.
            switch (i)
            {
                case 6:
                case 14:
                case 22:
                case 30:
                case 38:
                case 44:
                case 52:
                {
                    LevelN1[i - 1].transform.GetChild(3).GetChild(0).gameObject.SetActive(true);
                    LevelN2[i - 1].transform.GetChild(3).GetChild(0).gameObject.SetActive(true);
                    LevelN3[i - 1].transform.GetChild(3).GetChild(0).gameObject.SetActive(true);
                    LevelN4[i - 1].transform.GetChild(3).GetChild(0).gameObject.SetActive(true);
                }
                    break;
            }
        }
    }

    private void SetTextMenu()
    {
        textMenu1.text = nameMenu1;
        textMenu2.text = nameMenu2;
        textMenu3.text = nameMenu3;
        textMenu4.text = nameMenu4;
    }

    /// <summary>
    /// Shows each pack's cleared count out of 60, such as "12/60".
    /// </summary>
    public void SetStarMenu()
    {
        textStarMenu1.text = PlayerPrefs.GetInt("LevelN1").ToString() + "/60";
        textStarMenu2.text = PlayerPrefs.GetInt("LevelN2").ToString() + "/60";
        textStarMenu3.text = PlayerPrefs.GetInt("LevelN3").ToString() + "/60";
        textStarMenu4.text = PlayerPrefs.GetInt("LevelN4").ToString() + "/60";
    }

    public void BtnReload()
    {
        // Ignored while a win is pending. Otherwise the current level is reloaded through Manager
        // with no screen change.
        if (lockControl)
        {
        }
        else
        {
            Invoke("SetGoFly", 0.5f);
            lockControl = false;
            Manager.Instance.LoadLevel(indexLevel);
        }
    }

    /// <summary>
    /// A second press while the shop is open is ignored. Random.Range with int arguments excludes
    /// the upper bound, so the animator receives 1, 2 or 3. The game is frozen while the shop is
    /// open.
    /// </summary>
    public void EnbShop()
    {
        if (objShopPanel.activeInHierarchy)
        {
        }
        else
        {
            indexRandomShop = Random.Range(1, 4);
            objShopPanel.SetActive(true);
            switch (indexRandomShop)
            {
                case 1:
                {
                    animShop.SetInteger("Int", 1);
                }
                    break;
                case 2:
                {
                    animShop.SetInteger("Int", 2);
                }
                    break;
                case 3:
                {
                    animShop.SetInteger("Int", 3);
                }
                    break;
            }

            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Only starts the closing animation. DisShop is what restores the time scale and hides the
    /// panel.
    /// </summary>
    public void OutShop()
    {
        animShop.SetInteger("Int", 0);
        animShop.SetTrigger("Out");
    }

    public void DisShop()
    {
        Time.timeScale = 1;
        objShopPanel.SetActive(false);
    }

    /// <summary>
    /// The parameter shadows the field of the same name, so the label shows the number given rather
    /// than the stored level. Global 130 shows as the Advanced title followed by 10. Numbers above
    /// 240 leave the text unchanged.
    /// </summary>
    public void SetTextGamePlay(int indexLevel)
    {
        if (indexLevel <= 60)
        {
            namelevelGamePlaytext.text = nameMenu1 + "                              " + (indexLevel).ToString();
        }
        else if (indexLevel <= 120)
        {
            namelevelGamePlaytext.text = nameMenu2 + "                              " + (indexLevel - 60).ToString();
        }
        else if (indexLevel <= 180)
        {
            namelevelGamePlaytext.text = nameMenu3 + "                              " + (indexLevel - 120).ToString();
        }
        else if (indexLevel <= 240)
        {
            namelevelGamePlaytext.text = nameMenu4 + "                              " + (indexLevel - 180).ToString();
        }
    }

    /// <summary>
    /// index is the pack from 1 to 4, and indexL is first turned into the pack-local level. A gift
    /// opens only at milestones 6, 14, 22, 30, 38, 44 and 52. It opens only when that milestone is
    /// above the pack's saved GiftN value, so each milestone pays out once and an earlier one never
    /// reopens after a later one.
    /// </summary>
    private void SetCheckGift(int index, int indexL)
    {
        switch (index)
        {
            case 1:
            {
            }
                break;
            case 2:
            {
                indexL -= 60;
            }
                break;
            case 3:
            {
                indexL -= 120;
            }
                break;
            case 4:
            {
                indexL -= 180;
            }
                break;
        }

        switch (indexL)
        {
            case 6:
            case 14:
            case 22:
            case 30:
            case 38:
            case 44:
            case 52:
            {
                switch (index)
                {
                    case 1:
                    {
                        if (PlayerPrefs.GetInt("GiftN1") < indexL)
                        {
                            PlayerPrefs.SetInt("GiftN1", indexL);
                            PlayerPrefs.Save();
                            SetOpenGift();
                            isNotPercent = true;
                        }
                    }
                        break;
                    case 2:
                    {
                        Debug.Log("u" + PlayerPrefs.GetInt("GiftN2"));
                        Debug.Log("v" + (indexLevel - 60));
                        if (PlayerPrefs.GetInt("GiftN2") < indexL)
                        {
                            PlayerPrefs.SetInt("GiftN2", indexL);
                            PlayerPrefs.Save();
                            SetOpenGift();
                            isNotPercent = true;
                        }
                    }
                        break;
                    case 3:
                    {
                        if (PlayerPrefs.GetInt("GiftN3") < indexL)
                        {
                            PlayerPrefs.SetInt("GiftN3", indexL);
                            PlayerPrefs.Save();
                            SetOpenGift();
                            isNotPercent = true;
                        }
                    }
                        break;
                    case 4:
                    {
                        if (PlayerPrefs.GetInt("GiftN4") < indexL)
                        {
                            PlayerPrefs.SetInt("GiftN4", indexL);
                            PlayerPrefs.Save();
                            SetOpenGift();
                            isNotPercent = true;
                        }
                    }
                        break;
                }
            }
                break;
        }
    }

    /// <summary>
    /// index is the global level from Manager. The gift check runs only when the pack-local form of
    /// indexLevel equals the saved count, which holds when this win is the pack's furthest cleared
    /// level. stringLevelSave keeps the pack key for the percent step below.
    /// </summary>
    public void SetPercentGift(int index)
    {
        if (index <= 60)
        {
            stringLevelSave = "LevelN1";
            if (indexLevel == PlayerPrefs.GetInt(stringLevelSave))
            {
                SetCheckGift(1, index);
            }
        }
        else if (index <= 120)
        {
            stringLevelSave = "LevelN2";
            Debug.Log("SSS" + (index - 60));
            if (indexLevel - 60 == PlayerPrefs.GetInt(stringLevelSave))
            {
                Debug.Log("CCCC" + PlayerPrefs.GetInt(stringLevelSave));
                SetCheckGift(2, index);
            }
        }
        else if (index <= 180)
        {
            stringLevelSave = "LevelN3";
            if (indexLevel - 120 == PlayerPrefs.GetInt(stringLevelSave))
            {
                SetCheckGift(3, index);
            }
        }
        else if (index <= 240)
        {
            stringLevelSave = "LevelN4";
            if (indexLevel - 180 == PlayerPrefs.GetInt(stringLevelSave))
            {
                SetCheckGift(4, index);
            }
        }

        if (isNotPercent)
        {
        }
        else
        {
            // Percent is measured inside the current gap between milestones, the last gap running
            // from 52 to the pack's end at 60. For example, progress 10 lies in the 6 to 14 gap:
            // (10 - 6) / 8 = 0.5, so 50%.
            if (PlayerPrefs.GetInt(stringLevelSave) < 6)
            {
                percentCurrent = PlayerPrefs.GetInt(stringLevelSave) / 6f;
            }
            else if (PlayerPrefs.GetInt(stringLevelSave) < 14)
            {
                percentCurrent = (PlayerPrefs.GetInt(stringLevelSave) - 6) / 8f;
            }
            else if (PlayerPrefs.GetInt(stringLevelSave) < 22)
            {
                percentCurrent = (PlayerPrefs.GetInt(stringLevelSave) - 14) / 8f;
            }
            else if (PlayerPrefs.GetInt(stringLevelSave) < 30)
            {
                percentCurrent = (PlayerPrefs.GetInt(stringLevelSave) - 22) / 8f;
            }
            else if (PlayerPrefs.GetInt(stringLevelSave) < 38)
            {
                percentCurrent = (PlayerPrefs.GetInt(stringLevelSave) - 30) / 8f;
            }
            else if (PlayerPrefs.GetInt(stringLevelSave) < 44)
            {
                percentCurrent = (PlayerPrefs.GetInt(stringLevelSave) - 38) / 6f;
            }
            else if (PlayerPrefs.GetInt(stringLevelSave) < 52)
            {
                percentCurrent = (PlayerPrefs.GetInt(stringLevelSave) - 44) / 8f;
            }
            else
            {
                // From 52 up to the pack's end at 60 the span is 8, so a full pack reads 100%.
                percentCurrent = (PlayerPrefs.GetInt(stringLevelSave) - 52) / 8f;
            }
            // Rounds the fraction to one decimal of a percent. With a count of 1 in the first gap,
            // 1 / 6 = 0.1667, times 1000 gives 166.67, which rounds to 167 and becomes 16.7%.
            percentCurrent = percentCurrent * 100 * 10;
            percentCurrent = Mathf.Round(percentCurrent);
            percentCurrent = percentCurrent / 10;

            textPercentGift.text = percentCurrent.ToString() + "%";
        }
    }

    /// <summary>
    /// Locks NextLevel and swaps the progress text for the open gift, with blurNext covering the
    /// next control.
    /// </summary>
    public void SetOpenGift()
    {
        lockNextBtn = true;
        objGiftTextNotOpen.SetActive(false);
        objGiftOpen.SetActive(true);
        blurNext.SetActive(true);
    }

    /// <summary>
    /// Does nothing unless isRecived is true. When it is, the gift UI is reset and the percent
    /// restarts at 0%, matching the new milestone gap.
    /// </summary>
    public void SetCloseGift()
    {
        if (isRecived)
        {
            isNotPercent = false;
            lockNextBtn = false;
            blurNext.SetActive(false);
            objGiftOpen.SetActive(false);
            textPercentGift.text = "0%";
            objGiftTextNotOpen.SetActive(true);
        }
    }

    /// <summary>
    /// Levels from 121 up, packs 3 and 4, use a wider orthographic view of 6.8, while the rest use
    /// 6.
    /// </summary>
    public void EnbCameraSize()
    {
        if (indexLevel > 120)
        {
            Camera.main.orthographicSize = 6.8f;
        }
        else
        {
            Camera.main.orthographicSize = 6f;
        }
    }

    public void DisCameraSize()
    {
        Camera.main.orthographicSize = 6f;
    }
    
    /// <summary>
    /// Each of these store buttons posts a version-prefixed analytics event before carrying out its
    /// action.
    /// </summary>
    public void BtnShareFacebook()
    {
        FBAPI.Instance.PostEvent(vesion.ToString()+"_ShareFacebook");
        FBAPI.Instance.OnClickShare();
    }

    public void BtnRating()
    {
        FBAPI.Instance.PostEvent(vesion.ToString()+"_BtnRating");
        FBAPI.Instance.Ratting();
    }

    public void BtnLeaderBroad()
    {
        FBAPI.Instance.PostEvent(vesion.ToString()+"_LeaderBroad");
        LeaderboardAndroid.Instance.ShowLeaderboardsUI();
    }

    public void OpenRatting()
    {
        objRatting.SetActive(true);
    }
    /// <summary>
    /// Declining still shows the win panel after one second. Ratting stays 0, so the prompt can
    /// return at the next star milestone.
    /// </summary>
    public void LaterRatting()
    {
        Invoke("DelayAfterPanelRatting",1f);
        objRatting.SetActive(false);
    }
    /// <summary>
    /// Saving Ratting as 1 stops EndPerfectFly from prompting again. BtnRating posts its own event
    /// after this one.
    /// </summary>
    public void OkRattingPanel()
    {
        PlayerPrefs.SetInt("Ratting", 1);
        PlayerPrefs.Save();
        FBAPI.Instance.PostEvent(vesion.ToString()+"_OkRate");
        BtnRating();
        Invoke("DelayAfterPanelRatting",1f);
        objRatting.SetActive(false);
    }

    /// <summary>
    /// Called by name through Invoke from both rating choices, so renaming it breaks the win panel
    /// after the prompt.
    /// </summary>
    private void DelayAfterPanelRatting()
    {
        ManagerMusic.Instance.WinSound();
        objWin.SetActive(true);
    }

    /// <summary>
    /// The parameter shadows the indexLevel field. 1 and 2 show their intro, -1 hides both, and any
    /// other value does nothing.
    /// </summary>
    public void IntroLevel(int indexLevel)
    {
        switch (indexLevel)
        {
            case 1:
                {
                    objIntroLevel1.SetActive(true);
                }
                    break;
            case 2:
                {
                    objIntroLevel2.SetActive(true);
                }
                    break;
            case -1:
                {
                    objIntroLevel1.SetActive(false);
                    objIntroLevel2.SetActive(false);
                }
                    break;
        }
    }

    //quit game

    public void OpenLeave()
    {
        objLeave.SetActive(true);
    }

    public void Close_Stay_Leave()
    {
        objLeave.SetActive(false);
    }

    public void QuitLeave()
    {
        // Application.Quit has no effect in the Unity editor.
        Application.Quit();
    }
}

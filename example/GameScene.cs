// Does the part of Unity's editor: builds in code the scene that the scripts expect, with every
// public field filled as a designer would in the inspector, the buttons and animation clips wired to
// their handlers, and 240 generated placeholder levels in place of the game's level art.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameScene
{
    /// <summary>
    /// Objects made with no parent. Player hands exactly these to SceneManager.Wake, together with
    /// everything parented under them; the generated levels are made outside Obj and are not among
    /// them.
    /// </summary>
    public readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>Panels that the screen names when they are open.</summary>
    public readonly List<GameObject> panels = new List<GameObject>();
    /// <summary>Panels that cover what lies under them, lowest first.</summary>
    public readonly List<GameObject> modals = new List<GameObject>();
    /// <summary>Level buttons and tiles: the lists and the grid show them instead.</summary>
    public readonly HashSet<Component> shownElsewhere = new HashSet<Component>();
    /// <summary>
    /// One list panel per pack, index 0 for pack 1. Player prints the level buttons of whichever of
    /// these are active.
    /// </summary>
    public readonly GameObject[] packLists = new GameObject[4];
    public GameObject canvas, play;

    public GameScene()
    {
        // Every manager script sits on this one root object, in the order added here, so a
        // SendMessage to it reaches all of them.
        GameObject managers = Obj("Managers", null);
        Manager manager = managers.AddComponent<Manager>();
        ManagerCanvas mc = managers.AddComponent<ManagerCanvas>();
        ManagerMusic music = managers.AddComponent<ManagerMusic>();
        ManagerShop shop = managers.AddComponent<ManagerShop>();
        managers.AddComponent<ManagerBack>();
        managers.AddComponent<Purchaser>();
        managers.AddComponent<UnityAds>();
        managers.AddComponent<AdmodADS>();
        managers.AddComponent<FBAPI>();
        managers.AddComponent<LeaderboardAndroid>();
        Obj("Main Camera", null).AddComponent<Camera>();

        // The board: the level's parent, the tile pool, the cat and its target.
        GameObject board = Obj("Board", null);
        manager.transParrentLevel = Obj("Level", board.transform).transform;
        manager.transBtn = Obj("LevelAnchor", board.transform).transform;
        // The pool is made inactive, so its tiles are inactive in the hierarchy until they are
        // moved out or the pool is enabled.
        manager.transBtnGrid = Obj("TilePool", board.transform, false).transform;
        // 63 tiles, as many as the largest generated level has cells: level 240 gives 4 + 239 * 59
        // / 239 = 63, the full 9 x 7 grid.
        for (int i = 0; i < 63; i++)
        {
            Tile(manager.transBtnGrid, i);
        }

        manager.transCat = Obj("Cat", board.transform).transform;
        for (int i = 0; i < 3; i++)
        {
            Obj("Cat" + i, manager.transCat).AddComponent<Animator>();
        }

        manager.target = Obj("CatTarget", board.transform).transform;
        manager.speed = 12;
        (manager.g1, manager.g2, manager.g3) = (110, 200, 90);
        (manager.b1, manager.b2, manager.b3) = (80, 160, 235);
        (manager.y1, manager.y2, manager.y3) = (245, 200, 60);
        (manager.a, manager.a1) = (110, 130);
        // Levels are appended in order 1 to 240, each built inactive and kept out of roots.
        for (int n = 1; n <= 240; n++)
        {
            manager.objLevel.Add(Level(n));
        }

        canvas = Obj("Canvas", null);
        Transform c = canvas.transform;
        mc.vesion = 1;
        (mc.defaultTimeAds1, mc.defaultTimeAds2) = (90, 60);
        shop.defaultTimerReward = 120;

        GameObject hud = Obj("HUD", c);
        mc.textHint = Label("HintCount", hud);
        mc.btnPlusShop = Btn("PlusShop", hud);

        // A backType above zero gives the panel a SystemBack with that indexType. Title is the
        // only panel built active, so it is what shows first.
        GameObject title = mc.objStart = Panel("Title", c, true, 1);
        mc.btnMenu = Btn("Start", title);
        mc.btnPlayNow = Btn("PlayNow", title);
        mc.btnEnbPauseStartGame = Btn("Pause", title);
        Social(title, mc);

        GameObject menu = mc.objMenu = Panel("Menu", c, false, 3);
        menu.AddComponent<MenuPannel>();
        mc.amoutStar = Label("StarTotal", menu);
        mc.btnBackMenuPack = Btn("Back", menu);
        // The four packs are built in a loop and then handed to the numbered fields in one tuple
        // assignment, index p going to field p + 1.
        Text[] names = new Text[4], stars = new Text[4];
        Button[] packs = new Button[4];
        for (int p = 0; p < 4; p++)
        {
            packs[p] = Btn("Pack" + (p + 1), menu);
            names[p] = Label("Pack" + (p + 1) + "Name", packs[p].gameObject);
            stars[p] = Label("Pack" + (p + 1) + "Stars", packs[p].gameObject);
        }

        (mc.btnMenuPack1, mc.btnMenuPack2, mc.btnMenuPack3, mc.btnMenuPack4) = (packs[0], packs[1], packs[2], packs[3]);
        (mc.textMenu1, mc.textMenu2, mc.textMenu3, mc.textMenu4) = (names[0], names[1], names[2], names[3]);
        (mc.textStarMenu1, mc.textStarMenu2, mc.textStarMenu3, mc.textStarMenu4) = (stars[0], stars[1], stars[2], stars[3]);

        GameObject levels = mc.objLevel = Panel("Levels", c, false, 4);
        mc.textLevel = Label("PackName", levels);
        mc.btnBackLevel = Btn("Back", levels);
        // Each pack list holds 3 pages of 4 rows of 5 buttons, numbered page * 20 + row * 5 + k.
        // For example, page 2, row 3, k 5 gives 60, so each pack runs 01 to 60, and 4 x 60 = 240
        // buttons in all, matching the generated levels.
        for (int p = 0; p < 4; p++)
        {
            // backType 0 gives the lists no SystemBack. Being panels, their names still show on
            // screen when open.
            packLists[p] = Panel("Pack" + (p + 1) + "List", levels.transform, false, 0);
            for (int page = 0; page < 3; page++)
            {
                GameObject pageObj = Obj("Page" + page, packLists[p].transform);
                for (int row = 0; row < 4; row++)
                {
                    GameObject rowObj = Obj("Row" + row, pageObj.transform);
                    for (int k = 1; k <= 5; k++)
                    {
                        LevelButton(rowObj, page * 20 + row * 5 + k);
                    }
                }
            }
        }

        (mc.objLevel1, mc.objLevel2, mc.objLevel3, mc.objLevel4) = (packLists[0], packLists[1], packLists[2], packLists[3]);
        (mc.transLevel1, mc.transLevel2, mc.transLevel3, mc.transLevel4) = (packLists[0].transform, packLists[1].transform, packLists[2].transform, packLists[3].transform);

        play = mc.objGamePlay = Panel("Play", c, false, 5);
        mc.namelevelGamePlaytext = Label("LevelName", play);
        mc.btnEnbPauseGamePlay = Btn("Pause", play);
        mc.btnReload = Btn("Reload", play);
        // The handler is a lambda, so Manager.Instance is read at click time rather than now,
        // while the scene is not yet awake.
        Btn("Hint", play, () => Manager.Instance.GetObjHint());
        mc.btnShop = Btn("Shop", play);
        shop.btnRewardCoin = Btn("Video", play);
        // Named with the Blur ending and kept as the button's first child, because Screen marks a
        // button "(blurred)" when such a first child is active.
        shop.blurRewardVideo = Obj("VideoBlur", shop.btnRewardCoin.transform, false);
        Btn("ReadHint", play, () => Manager.Instance.ReadHint());
        mc.objIntroLevel1 = Panel("Intro1", play.transform, false, 0);
        mc.objIntroLevel2 = Panel("Intro2", play.transform, false, 0);
        // Both intro panels get a button named Hand. A click by that name takes the last one that
        // can be pressed.
        Btn("Hand", mc.objIntroLevel1, () => Manager.Instance.GetObjHint_TayHuongDan());
        Btn("Hand", mc.objIntroLevel2, () => Manager.Instance.GetObjHint_TayHuongDan());

        // Modal panels are listed in build order, and Player takes the latest built open one as
        // the top. Leave, built last of them, therefore wins over all.
        GameObject win = mc.objWin = Panel("Win", c, false, 7, true);
        mc.textPercentGift = Label("GiftPercent", win);
        mc.objGiftTextNotOpen = Obj("GiftNotOpen", win.transform);
        Button next = Btn("Next", win, () => ManagerCanvas.Instance.NextLevel());
        mc.blurNext = Obj("NextBlur", next.transform, false);
        Social(win, mc);
        GameObject gift = mc.objGiftOpen = Panel("Gift", win.transform, false, 8);
        gift.AddComponent<GiftOpen>();
        // On every enable the Animator replays this clip: 0.3 s of unscaled time later it sends
        // SoundOpen to the scripts on this object, and at 0.8 s it sends GiftReviced.
        gift.AddComponent<Animator>().clip.AddRange(new[] { (0.3f, "SoundOpen"), (0.8f, "GiftReviced") });
        mc.btnOkGift = Btn("CloseGift", gift);

        GameObject pause = mc.objPause = Panel("Pause", c, false, 6, true);
        mc.btnDisPause = Btn("Resume", pause);
        music.btnSoundGamePlay = Btn("Sound", pause);
        music.btnMusicGamePlay = Btn("Music", pause);
        music.transSound = music.btnSoundGamePlay.transform;
        music.transMusic = music.btnMusicGamePlay.transform;
        // Each icon gets Off as child 0 and On as child 1. Screen reads child 1 to print whether
        // sound and music show as on.
        foreach (Transform icon in new[] { music.transSound, music.transMusic })
        {
            Obj("Off", icon, false);
            Obj("On", icon, false);
        }

        mc.objPauseGamePlay = Panel("PausePlay", pause.transform, false, 0);
        mc.btnBackMenuFromGamePlay = Btn("BackToMenu", mc.objPauseGamePlay);
        mc.objPauseStartGame = Panel("PauseTitle", pause.transform, false, 0);

        GameObject shopPanel = mc.objShopPanel = Panel("Shop", c, false, 9, true);
        shopPanel.AddComponent<Shop>();
        mc.animShop = shopPanel.AddComponent<Animator>();
        // Setting the Out trigger plays this list, sending DisShop 0.3 s later. The panel's clip
        // stays empty, so enabling the shop plays nothing.
        mc.animShop.triggers["Out"] = new List<(float, string)> { (0.3f, "DisShop") };
        mc.managerShop = shop;
        Button[] coins = new Button[5];
        Text[] coinTexts = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            coins[i] = Btn("Coin" + (i + 1), shopPanel);
            coinTexts[i] = Label("Coin" + (i + 1) + "Label", coins[i].gameObject);
        }

        (shop.btnCoin1, shop.btnCoin2, shop.btnCoin3, shop.btnCoin4, shop.btnCoin5) = (coins[0], coins[1], coins[2], coins[3], coins[4]);
        (shop.textCoin1, shop.textCoin2, shop.textCoin3, shop.textCoin4, shop.textCoin5) = (coinTexts[0], coinTexts[1], coinTexts[2], coinTexts[3], coinTexts[4]);
        mc.btnOutShop = Btn("CloseShop", shopPanel);

        shop.objProcessingShop = Panel("Processing", c, false, 10, true);
        shop.ProcessingText = Label("ProcessingText", shop.objProcessingShop);
        shop.btnCloseProcess = Btn("CloseProcessing", shop.objProcessingShop);
        shop.objRecivePanel = Panel("Receive", c, false, 11, true);
        // Coins and CoinsNoAds start inactive inside the Receive panel, each with its own text.
        shop.objNotAds = Obj("Coins", shop.objRecivePanel.transform, false);
        shop.reciveTextNotAds = Label("ReceiveText", shop.objNotAds);
        shop.objAds = Obj("CoinsNoAds", shop.objRecivePanel.transform, false);
        shop.reciveTextAds = Label("ReceiveNoAdsText", shop.objAds);
        shop.btnOkRecive = Btn("OK", shop.objRecivePanel);

        mc.objRatting = Panel("Rating", c, false, 12, true);
        Btn("OK", mc.objRatting, () => ManagerCanvas.Instance.OkRattingPanel());
        Btn("Later", mc.objRatting, () => ManagerCanvas.Instance.LaterRatting());
        mc.objLeave = Panel("Leave", c, false, 2, true);
        Btn("Quit", mc.objLeave, () => ManagerCanvas.Instance.QuitLeave());
        Btn("Stay", mc.objLeave, () => ManagerCanvas.Instance.Close_Stay_Leave());

        // Not a panel, so its name never shows in the panel line. It starts inactive, and its clip
        // runs each time it is enabled: GoSound at 0.05 s, Ads at 0.3 s, SetKey at 0.5 s.
        mc.objGoPerfect = Obj("GoPerfect", c, false);
        mc.objGoPerfect.AddComponent<Perfect>();
        mc.objGoPerfect.AddComponent<Animator>().clip.AddRange(new[] { (0.05f, "GoSound"), (0.3f, "Ads"), (0.5f, "SetKey") });
        GameObject flight = Obj("Flight", mc.objGoPerfect.transform);
        Obj("Perfect", flight.transform);
        Obj("Go", flight.transform);

        // Also not a panel. Each enable sends SetKey at 0.25 s and DisObj at 0.5 s to PanelEffect
        // and the Animator.
        mc.panelFade = Obj("Fade", c, false);
        mc.panelEffect = mc.panelFade.AddComponent<PanelEffect>();
        mc.panelFade.AddComponent<Animator>().clip.AddRange(new[] { (0.25f, "SetKey"), (0.5f, "DisObj") });
        // The timer label sits under an inactive Debug object, so Screen, which prints only active
        // texts, never shows it.
        mc.text4 = Label("AdTimer", Obj("Debug", c, false));

        // The sounds live outside the canvas. Their object names are what AudioSource prints on
        // Play, and Screen reads isPlaying of the two music sources.
        GameObject sounds = Obj("Sounds", null);
        music.backGround = Sound("MenuMusic", sounds);
        music.backGroundGamePlay = Sound("PlayMusic", sounds);
        music.buttonSound = Sound("Click", sounds);
        for (int i = 1; i <= 3; i++)
        {
            music.catMove.Add(Sound("Move" + i, sounds));
        }

        (music.perfectSound, music.winSound, music.giftOpenSound, music.goSound) = (Sound("Perfect", sounds), Sound("Win", sounds), Sound("Gift", sounds), Sound("Go", sounds));
    }

    /// <summary>
    /// The active state is set before parenting, while the new object is not yet live. That call
    /// only stores the flag and never reaches SceneManager.Activate.
    /// </summary>
    GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (parent == null)
        {
            roots.Add(go);
        }
        else
        {
            go.transform.SetParent(parent);
        }

        return go;
    }

    /// <summary>
    /// Every panel goes into panels in build order, which is the order in which Screen names the
    /// open ones.
    /// </summary>
    GameObject Panel(string name, Transform parent, bool active, int backType, bool modal = false)
    {
        GameObject panel = Obj(name, parent, active);
        panels.Add(panel);
        if (modal)
        {
            modals.Add(panel);
        }

        if (backType > 0)
        {
            panel.AddComponent<SystemBack>().indexType = backType;
        }

        return panel;
    }

    Text Label(string name, GameObject parent)
    {
        return Obj(name, parent.transform).AddComponent<Text>();
    }

    Button Btn(string name, GameObject parent, UnityAction onClick = null)
    {
        Button button = Obj(name, parent.transform).AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }

        return button;
    }

    AudioSource Sound(string name, GameObject parent)
    {
        return Obj(name, parent.transform).AddComponent<AudioSource>();
    }

    /// <summary>
    /// The method groups bind to this mc now, so the buttons on Title and Win call the same
    /// ManagerCanvas.
    /// </summary>
    void Social(GameObject panel, ManagerCanvas mc)
    {
        Btn("Share", panel, mc.BtnShareFacebook);
        Btn("Rate", panel, mc.BtnRating);
        Btn("Leaderboard", panel, mc.BtnLeaderBroad);
    }

    /// <summary>Children: 0 current mark, 1 cleared mark, 2 number in the pack, 3 lock with the gift mark, 4 global number.</summary>
    void LevelButton(GameObject row, int number)
    {
        // Named 01 to 60. The same names repeat in each pack list, so Player's click picks among
        // the active ones only, and the last of those.
        GameObject button = Obj(number.ToString("00"), row.transform);
        Obj("Current", button.transform, false);
        Obj("Cleared", button.transform, false);
        Label("Number", button);
        Obj("Gift", Obj("Lock", button.transform).transform, false);
        Text global = Label("Global", button);
        // Putting the button in shownElsewhere makes Buttons leave it out and makes Screen skip
        // its labels. It is printed through the pack list instead.
        Button b = button.AddComponent<Button>();
        // The lambda captures the Global label itself, not its current text, so LoadLevel gets
        // whatever the label holds at click time.
        b.onClick.AddListener(() => ManagerCanvas.Instance.LoadLevel(global));
        shownElsewhere.Add(b);
    }

    /// <summary>Children: 0..3 path links (left, right, up, down), 4 start holder, 5 hint links.</summary>
    void Tile(Transform pool, int index)
    {
        // Child order matters here: Player's Grid reads child 5 (Hint) and that object's child 4
        // (Mark) to print h.
        GameObject tile = Obj("Tile" + index, pool);
        foreach (string link in new[] { "Left", "Right", "Up", "Down" })
        {
            Obj(link, tile.transform, false).AddComponent<SpriteRenderer>();
        }

        GameObject start = Obj("Start", tile.transform, false);
        start.AddComponent<SpriteRenderer>();
        // Curled, and each of the four Toward children, get three inactive Colour children via
        // Colours.
        Colours(Obj("Curled", start.transform, false));
        GameObject body = Obj("Body", start.transform, false);
        for (int d = 0; d < 4; d++)
        {
            Colours(Obj("Toward" + d, body.transform, false));
        }

        GameObject hint = Obj("Hint", tile.transform);
        foreach (string link in new[] { "Left", "Right", "Up", "Down", "Mark" })
        {
            Obj(link, hint.transform, false).AddComponent<SpriteRenderer>();
        }

        Button b = tile.AddComponent<Button>();
        // The tile object itself is passed, so SetAddList receives the pool tile that was tapped.
        b.onClick.AddListener(() => Manager.Instance.SetAddList(tile));
        shownElsewhere.Add(b);
    }

    void Colours(GameObject parent)
    {
        for (int i = 0; i < 3; i++)
        {
            Obj("Colour" + i, parent.transform, false);
        }
    }

    /// <summary>
    /// Placeholder art for level n, kept inactive outside the scene: the first cells of a snake
    /// through a rectangle that grows from 4 cells to the whole 9 x 7 grid. Cells are children in
    /// reading order, at x = column - 3 and y = 4.5 - row; the hint is the snake from child 0.
    /// </summary>
    public static GameObject Level(int n)
    {
        // count grows by integer division from 4 at n = 1 to 63 at n = 240. For example, n = 121
        // gives 4 + 120 * 59 / 239 = 4 + 29 = 33.
        int count = 4 + (n - 1) * 59 / 239;
        // A near-square width clamped to 2..7: count 4 gives 2, count 33 gives ceil(5.74) = 6, and
        // count 63 gives ceil(7.94) = 8, clamped to 7.
        int columns = Math.Min(7, Math.Max(2, (int)Math.Ceiling(Math.Sqrt(count))));
        // Ceiling division: 33 cells in 6 columns need 6 rows, and 63 in 7 columns need 9.
        int rows = (count + columns - 1) / columns;
        var cells = new List<(int row, int col)>();
        for (int i = 0; i < count; i++)
        {
            int row = i / columns;
            // Even rows run left to right and odd rows right to left. With 2 columns the cells run
            // (0,0), (0,1), (1,1), (1,0).
            cells.Add((row, row % 2 == 0 ? i % columns : columns - 1 - i % columns));
        }

        var level = new GameObject("Level" + n);
        level.SetActive(false);
        // order holds the same cells sorted by row and then column, the reading order in which the
        // children are added below.
        var order = new List<(int row, int col)>(cells);
        order.Sort();
        string hint = "";
        // Along the snake, each cell's child index is appended. For the 4-cell level the hint is
        // "0-1-3-2-".
        foreach (var cell in cells)
        {
            hint += order.IndexOf(cell) + "-";
        }

        level.AddComponent<Hint>().hint = hint;
        foreach (var (row, col) in order)
        {
            var cell = new GameObject("Cell");
            cell.AddComponent<SpriteRenderer>();
            cell.transform.SetParent(level.transform);
            // The integer halves centre the shape in the 9 x 7 grid. With 2 columns and 2 rows, (7
            // - 2) / 2 = 2 and (9 - 2) / 2 = 3, so cell (0,0) lands at x = -1, y = 1.5, which is
            // board row 3, column 2.
            cell.transform.localPosition = new Vector3((7 - columns) / 2 + col - 3, 4.5f - ((9 - rows) / 2 + row), 0);
        }

        return level;
    }
}

/*
 * Runs a grid path puzzle: a cat starts on a fixed cell, and the path is extended cell by cell
 * until it covers every cell of the level. LoadLevel and NextLevel return pooled buttons to the
 * pool, destroy the current level and instantiate the next level prefab. One pooled button is then
 * parked inside each cell, and each cell is registered in a 9-by-7 array keyed by its local
 * position. SetAddList, given a button, extends, steps back or cuts the path list BtnGrid, using
 * that array to test adjacency, and sets a target that Update eases the cat toward. A hint string
 * on each level prefab lists cell indices; DelayHint draws the segments between them step by step,
 * and ReadHint logs the current path in that format. The cat type picked in Start and changed in
 * NextLevel selects the visible cat variant, the start-cell body variant and the palette of the
 * pooled buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene controller with a static handle; Awake stores this instance in Instance so callers reach
/// it through Manager.Instance.
/// </summary>
public class Manager : MonoBehaviour
{
    public static Manager Instance;
    /// <summary>
    /// 1-based number of the level in play; ChooseLoadLevel reads objLevel[chooseLevel - 1], so
    /// level 1 is the first prefab.
    /// </summary>
    public int chooseLevel;

    /// <summary>
    /// Parent of the live level instance; ResetLevel destroys its child 0 before loading the next
    /// one.
    /// </summary>
    public Transform transParrentLevel;
    /// <summary>
    /// Spawn point for the first level; ChooseLoadLevel then points it at the instantiated level
    /// root, so later levels spawn at that same point and its children are read as the cell list.
    /// </summary>
    public Transform transBtn;

    /// <summary>
    /// Grid coordinates of one cell.
    /// </summary>
    [System.Serializable]
    public struct Info
    {
        /// <summary>
        /// Row in the 9-by-7 grid, 0 where local y is 4.5.
        /// </summary>
        public int iIndex;
        /// <summary>
        /// Column, 0 where local x is -3.
        /// </summary>
        public int jIndex;
        public int value;
    }

    /// <summary>
    /// Digits collected by ReadSuggestHint until the next '-'; as a field it keeps any digits left
    /// after the last '-' and prefixes them to the next parse.
    /// </summary>
    string plusHint;
    public bool isTestHint;
    /// <summary>
    /// Last hint entry revealed so far, so also the count of revealed segments; capped at
    /// ListObjHint.Count - 1 and reset to 0 by LoadLevel and NextLevel.
    /// </summary>
    int indexHint;

    /// <summary>
    /// Colour components entered on a 0-255 scale; Start divides each by 255 once because Unity
    /// Color takes 0-1, so 128 becomes about 0.502. The g, b and y triples are the RGB for cat
    /// types 0, 1 and 2 in SetColorDuong.
    /// </summary>
    public float g1, g2, g3;
    public float b1, b2, b3;
    public float y1, y2, y3;
    /// <summary>
    /// Alpha for the pieces under child 5: a for cat types 0 and 2, a1 for type 1.
    /// </summary>
    public float a, a1;

    /// <summary>
    /// Roll of 0 or 1 that NextLevel uses to choose between the two cat types other than the
    /// current one.
    /// </summary>
    int typeRandom;

    /// <summary>
    /// Parent of the idle button pool; GetListBtn reads its children and ChangerObjBtnConvertBegine
    /// reparents returned buttons here.
    /// </summary>
    public Transform transBtnGrid;

    /// <summary>
    /// Direction code shared by the adjacency helpers and their callers: 0 one column left, 1
    /// right, 2 one row up, 3 one row down, -1 not adjacent.
    /// </summary>
    int indexDir;
    /// <summary>
    /// Set once the path covers every cell; SetAddList then ignores input until ResetLevel clears
    /// it.
    /// </summary>
    bool isWin;

    /// <summary>
    /// Cat type 0-2; it picks the active child of transCat, the variant shown by
    /// SetTypeCatGridFirst and the palette in SetColorDuong.
    /// </summary>
    int indexTypeCat;
    int indexInList;
    /// <summary>
    /// Scratch grid coordinates written by ConvertPositionToArray and CheckElement4Beside.
    /// </summary>
    Info info;

    public Transform transCat;
    /// <summary>
    /// Point MoveCat steers the cat toward; SetAddList moves it to the cell at the path end.
    /// </summary>
    public Transform target;
    /// <summary>
    /// Cat speed in world units per second, scaled by Time.deltaTime in MoveCat.
    /// </summary>
    public float speed;
    /// <summary>
    /// Cat-to-target distance, recomputed each frame.
    /// </summary>
    float xDistance;

    /// <summary>
    /// Level prefabs, indexed by level number minus one.
    /// </summary>
    public List<GameObject> objLevel = new List<GameObject>();
    /// <summary>
    /// Cells of the current level in sibling order, so a hint index is a position in this list.
    /// </summary>
    public List<GameObject> TransBtnArray = new List<GameObject>();
    /// <summary>
    /// Cell indices parsed from the current level's hint string.
    /// </summary>
    public List<int> SuggestHint = new List<int>();
    /// <summary>
    /// Buttons of the cells named by the hint, in hint order; DelayHint draws between consecutive
    /// entries and ChangerObjBtnConvertBegine returns them to the pool.
    /// </summary>
    public List<GameObject> ListObjHint = new List<GameObject>();
    /// <summary>
    /// Pool of idle buttons; SetObjBtnGrid takes from the front and ChangerObjBtnConvertBegine
    /// appends at the back.
    /// </summary>
    public List<GameObject> ListBtnGridBegine = new List<GameObject>();
    /// <summary>
    /// The current path as buttons, starting at the first cell's button; SetAddList only appends a
    /// button not already present whose cell is next to the last one, so entries are distinct and
    /// consecutive cells are neighbours.
    /// </summary>
    public List<GameObject> BtnGrid = new List<GameObject>();

    /// <summary>
    /// Occupancy marks indexed [row, column], set to 1 where a cell was registered.
    /// </summary>
    public int[,] InputMath = new int[9, 7];
    /// <summary>
    /// Cell object at each [row, column]; adjacency is tested by comparing a cell against a
    /// neighbour slot.
    /// </summary>
    public GameObject[,] InputObjMath = new GameObject[9, 7];

    /// <summary>
    /// True while MoveCat counts the rest time after the cat reaches its target.
    /// </summary>
    bool isIdleCat;
    float timerIdleCat;
    /// <summary>
    /// Seconds the cat must rest on its target before its Animator Index is set back to 0.
    /// </summary>
    float timerDelayIdleCat = 0.2f;

    /// <summary>
    /// When set, ChooseLoadLevel skips parsing the level's hint string, so SuggestHint keeps its
    /// earlier contents.
    /// </summary>
    public bool designHint;
    /// <summary>
    /// Path string built by ReadHint.
    /// </summary>
    string hint;

    /// <summary>
    /// Hides the live level instance without destroying it.
    /// </summary>
    public void SetDisLevel()
    {
        transParrentLevel.GetChild(0).gameObject.SetActive(false);
    }

    void Awake()
    {
        // Assigned in Awake so the handle exists before any Start runs, including this one.
        Instance = this;
    }

    /// <summary>
    /// Parses the Hint component's string, decimal indices each ended by '-', into SuggestHint; for
    /// example "0-1-8-" gives 0, 1 and 8. A '-' with no digits before it gives int.Parse nothing to
    /// read and throws.
    /// </summary>
    void ReadSuggestHint(GameObject obj)
    {
        SuggestHint.Clear();

        string sHint = obj.GetComponent<Hint>().hint;

        for (int i = 0; i < sHint.Length; i++)
        {
            if (sHint[i] == '-')
            {
                SuggestHint.Add(int.Parse(plusHint));
                plusHint = string.Empty;
            }
            else
            {
                plusHint += sHint[i];
            }
        }
    }

    /// <summary>
    /// Maps each hint index to the button in that cell, child 0 of TransBtnArray[index];
    /// TransBtnArray must already be filled and each index must be below its count.
    /// </summary>
    void SetObjHint()
    {
        ListObjHint.Clear();

        for (int i = 0; i < SuggestHint.Count; i++)
        {
            ListObjHint.Add(TransBtnArray[SuggestHint[i]].transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// With a stored "Hint" value of at least 50, it passes 50 to the canvas, rebuilds the level
    /// from an empty path and reveals up to five more hint segments; otherwise it opens the shop.
    /// indexHint is not reset here, so each call reveals further along the hint.
    /// </summary>
    public void GetObjHint()
    {
        if (PlayerPrefs.GetInt("Hint") >= 50)
        {
            ManagerCanvas.Instance.SetTextHint(50);
            // The hint buttons must leave the level before ResetLevel destroys it, or they would
            // be destroyed with it and lost from the pool.
            ChangerObjBtnConvertBegine();
            ResetLevel();
            StartCoroutine(DelayHint(true));
        }
        else
        {
            ManagerCanvas.Instance.EnbShop();
        }
    }

    /// <summary>
    /// Reveals the whole hint path at once, with no stored-value check and no level rebuild.
    /// </summary>
    public void GetObjHint_TayHuongDan()
    {
        StartCoroutine(DelayHint(false));
    }

    /// <summary>
    /// In normal mode it raises indexHint by 5, capped at the last entry; in the other mode or with
    /// isTestHint it jumps to the last entry. With 12 entries, successive normal calls give 5, 10
    /// and 11. It then marks indexHint segments, each joining entries i and i + 1, with a short
    /// pause between them. An empty ListObjHint sets indexHint to -1, so nothing is marked.
    /// </summary>
    IEnumerator DelayHint(bool isNormal)
    {
        if (isNormal)
        {
            if (indexHint + 5 <= ListObjHint.Count - 1)
            {
                indexHint += 5;
            }
            else
            {
                indexHint = ListObjHint.Count - 1;
            }
        }
        else
        {
            indexHint = ListObjHint.Count - 1;
        }

        if (isTestHint)
        {
            indexHint = ListObjHint.Count - 1;
        }

        for (int i = 0; i < indexHint; i++)
        {
            // Where entry i + 1 lies as seen from entry i; -1 if the hint lists two cells that are
            // not neighbours, and that pair gets no marks.
            indexDir = CheckElement4Beside(ListObjHint[i].transform.parent.localPosition.x, ListObjHint[i].transform.parent.localPosition.y, ListObjHint[i + 1].transform.parent.gameObject);

            if (indexDir != -1)
            {
                // Under child 5, child 4 is turned on at both ends. Children 0-3 are picked so the
                // first end gets the direction code and the second gets its opposite (0 with 1, 2
                // with 3).
                ListObjHint[i].transform.GetChild(5).GetChild(4).gameObject.SetActive(true);
                ListObjHint[i + 1].transform.GetChild(5).GetChild(4).gameObject.SetActive(true);

                switch (indexDir)
                {
                    case 0:
                        ListObjHint[i].transform.GetChild(5).GetChild(0).gameObject.SetActive(true);
                        ListObjHint[i + 1].transform.GetChild(5).GetChild(1).gameObject.SetActive(true);
                        break;
                    case 1:
                        ListObjHint[i].transform.GetChild(5).GetChild(1).gameObject.SetActive(true);
                        ListObjHint[i + 1].transform.GetChild(5).GetChild(0).gameObject.SetActive(true);
                        break;
                    case 2:
                        ListObjHint[i].transform.GetChild(5).GetChild(2).gameObject.SetActive(true);
                        ListObjHint[i + 1].transform.GetChild(5).GetChild(3).gameObject.SetActive(true);
                        break;
                    case 3:
                        ListObjHint[i].transform.GetChild(5).GetChild(3).gameObject.SetActive(true);
                        ListObjHint[i + 1].transform.GetChild(5).GetChild(2).gameObject.SetActive(true);
                        break;
                }
            }

            if (i < 3)
            {
                yield return new WaitForSeconds(.02f);
            }
            else
            {
                yield return new WaitForSeconds(.015f);
            }
        }
    }

    /// <summary>
    /// Converts the palette to 0-1 and picks the starting cat type; integer Random.Range excludes
    /// the upper bound, so this gives 0, 1 or 2. It then shows only that cat variant and fills the
    /// button pool; no level is loaded here.
    /// </summary>
    void Start()
    {
        g1 /= 255;
        g2 /= 255;
        g3 /= 255;
        b1 /= 255;
        b2 /= 255;
        b3 /= 255;
        y1 /= 255;
        y2 /= 255;
        y3 /= 255;
        a /= 255;
        a1 /= 255;
        //Random Cat
        transCat.gameObject.SetActive(false);
        // The cat root just hidden stays off until SetCatBody shows it for a path of two or more
        // cells; all three variants are cleared so only the chosen one ends up active.
        transCat.GetChild(0).gameObject.SetActive(false);
        transCat.GetChild(1).gameObject.SetActive(false);
        transCat.GetChild(2).gameObject.SetActive(false);

        indexTypeCat = UnityEngine.Random.Range(0, 3);

        switch (indexTypeCat)
        {
            case 0:
                transCat.GetChild(0).gameObject.SetActive(true);
                break;
            case 1:
                transCat.GetChild(1).gameObject.SetActive(true);
                break;
            case 2:
                transCat.GetChild(2).gameObject.SetActive(true);
                break;
        }
        
        GetListBtn();
    }

    /// <summary>
    /// Starts level index (1-based). chooseLevel is set before ResetLevel because ResetLevel loads
    /// whatever chooseLevel holds, and the hint buttons are recovered first so the old level can be
    /// destroyed without them. Levels 1 and 2 also call IntroLevel with their number after
    /// IntroLevel(-1).
    /// </summary>
    public void LoadLevel(int index)
    {
        ManagerCanvas.Instance.EnbCameraSize();
        chooseLevel = index;
        indexHint = 0;
        ChangerObjBtnConvertBegine();
        ResetLevel();
        ManagerCanvas.Instance.SetTextGamePlay(chooseLevel);

        switch (index)
        {
            case 1:
                ManagerCanvas.Instance.IntroLevel(-1);
                ManagerCanvas.Instance.IntroLevel(1);
                break;
            case 2:
                ManagerCanvas.Instance.IntroLevel(-1);
                ManagerCanvas.Instance.IntroLevel(2);
                break;
            default:
                ManagerCanvas.Instance.IntroLevel(-1);
                break;
        }

        // The event name joins the canvas version string, "_PlayLevel_" and the level number.
        FBAPI.Instance.PostEvent(ManagerCanvas.Instance.vesion + "_PlayLevel_" + chooseLevel);
    }

    /// <summary>
    /// Advances to chooseLevel + 1 with a cat type that always differs from the current one, each
    /// of the other two at even odds. For example, from type 1 a roll of 0 gives type 0 and a roll
    /// of 1 gives type 2. The type changes before the buttons are recoloured and the level is
    /// rebuilt, because SetColorDuong and SetTypeCatGridFirst read indexTypeCat.
    /// </summary>
    public void NextLevel()
    {
        transCat.gameObject.SetActive(false);
        transCat.GetChild(0).gameObject.SetActive(false);
        transCat.GetChild(1).gameObject.SetActive(false);
        transCat.GetChild(2).gameObject.SetActive(false);

        if (indexTypeCat == 0)
        {
            typeRandom = UnityEngine.Random.Range(0, 2);

            if (typeRandom == 0)
            {
                indexTypeCat = 1;
            }
            else
            {
                indexTypeCat = 2;
            }
        }
        else if (indexTypeCat == 1)
        {
            typeRandom = UnityEngine.Random.Range(0, 2);

            if (typeRandom == 0)
            {
                indexTypeCat = 0;
            }
            else
            {
                indexTypeCat = 2;
            }
        }
        else
        {
            typeRandom = UnityEngine.Random.Range(0, 2);

            if (typeRandom == 0)
            {
                indexTypeCat = 0;
            }
            else
            {
                indexTypeCat = 1;
            }
        }

        switch (indexTypeCat)
        {
            case 0:
                transCat.GetChild(0).gameObject.SetActive(true);
                break;
            case 1:
                transCat.GetChild(1).gameObject.SetActive(true);
                break;
            case 2:
                transCat.GetChild(2).gameObject.SetActive(true);
                break;
        }
        
        ManagerCanvas.Instance.managerShop.CheckRewardVideo();
        chooseLevel++;
        indexHint = 0;
        ChangerObjBtnConvertBegine();
        ResetLevel();
        ManagerCanvas.Instance.SetNextLevel();
        ManagerCanvas.Instance.SetTextGamePlay(chooseLevel);

        switch (chooseLevel)
        {
            case 1:
                ManagerCanvas.Instance.IntroLevel(-1);
                ManagerCanvas.Instance.IntroLevel(1);
                break;
            case 2:
                ManagerCanvas.Instance.IntroLevel(-1);
                ManagerCanvas.Instance.IntroLevel(2);
                break;
            default:
                ManagerCanvas.Instance.IntroLevel(-1);
                break;
        }

        FBAPI.Instance.PostEvent(ManagerCanvas.Instance.vesion + "_PlayLevel_" + chooseLevel);
    }

    /// <summary>
    /// Clears the path and cell lists and the win flag, destroys the current level instance and
    /// instantiates chooseLevel again. Destroy takes effect at the end of the frame, so the old and
    /// new instances briefly sit together under transParrentLevel.
    /// </summary>
    public void ResetLevel()
    {
        TransBtnArray.Clear();
        BtnGrid.Clear();
        isWin = false;
        if (transParrentLevel.childCount > 0)
        {
            Destroy(transParrentLevel.GetChild(0).gameObject);
        }

        ChooseLoadLevel(chooseLevel);
    }

    /// <summary>
    /// Tints every pooled button for the current cat type: children 0-4 get the palette RGB at full
    /// alpha (the three-argument Color sets alpha 1), and the five children of child 5 get the same
    /// RGB with alpha a or a1. Only pooled buttons are tinted, so this runs after buttons return
    /// and before SetObjBtnGrid places them.
    /// </summary>
    void SetColorDuong()
    {
        switch (indexTypeCat)
        {
            case 0:
                for (int i = 0; i < ListBtnGridBegine.Count; i++)
                {
                    ListBtnGridBegine[i].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(g1, g2, g3);
                    ListBtnGridBegine[i].transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().color = new Color(g1, g2, g3);
                    ListBtnGridBegine[i].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().color = new Color(g1, g2, g3);
                    ListBtnGridBegine[i].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().color = new Color(g1, g2, g3);
                    ListBtnGridBegine[i].transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().color = new Color(g1, g2, g3);

                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(g1, g2, g3, a);
                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(1).gameObject.GetComponent<SpriteRenderer>().color = new Color(g1, g2, g3, a);
                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(2).gameObject.GetComponent<SpriteRenderer>().color = new Color(g1, g2, g3, a);
                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(3).gameObject.GetComponent<SpriteRenderer>().color = new Color(g1, g2, g3, a);
                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(4).gameObject.GetComponent<SpriteRenderer>().color = new Color(g1, g2, g3, a);
                }

                break;
            case 1:
                for (int i = 0; i < ListBtnGridBegine.Count; i++)
                {
                    ListBtnGridBegine[i].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(b1, b2, b3);
                    ListBtnGridBegine[i].transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().color = new Color(b1, b2, b3);
                    ListBtnGridBegine[i].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().color = new Color(b1, b2, b3);
                    ListBtnGridBegine[i].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().color = new Color(b1, b2, b3);
                    ListBtnGridBegine[i].transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().color = new Color(b1, b2, b3);

                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(b1, b2, b3, a1);
                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(1).gameObject.GetComponent<SpriteRenderer>().color = new Color(b1, b2, b3, a1);
                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(2).gameObject.GetComponent<SpriteRenderer>().color = new Color(b1, b2, b3, a1);
                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(3).gameObject.GetComponent<SpriteRenderer>().color = new Color(b1, b2, b3, a1);
                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(4).gameObject.GetComponent<SpriteRenderer>().color = new Color(b1, b2, b3, a1);
                }

                break;
            case 2:
                for (int i = 0; i < ListBtnGridBegine.Count; i++)
                {
                    ListBtnGridBegine[i].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(y1, y2, y3);
                    ListBtnGridBegine[i].transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().color = new Color(y1, y2, y3);
                    ListBtnGridBegine[i].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().color = new Color(y1, y2, y3);
                    ListBtnGridBegine[i].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().color = new Color(y1, y2, y3);
                    ListBtnGridBegine[i].transform.GetChild(4).gameObject.GetComponent<SpriteRenderer>().color = new Color(y1, y2, y3);

                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(y1, y2, y3, a);
                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(1).gameObject.GetComponent<SpriteRenderer>().color = new Color(y1, y2, y3, a);
                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(2).gameObject.GetComponent<SpriteRenderer>().color = new Color(y1, y2, y3, a);
                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(3).gameObject.GetComponent<SpriteRenderer>().color = new Color(y1, y2, y3, a);
                    ListBtnGridBegine[i].transform.GetChild(5).GetChild(4).gameObject.GetComponent<SpriteRenderer>().color = new Color(y1, y2, y3, a);
                }

                break;
        }
    }

    /// <summary>
    /// On the first cell's button, child 4/0 and each of the four children of 4/1 hold three
    /// variants indexed by cat type. All variants are hidden first so only the one for indexTypeCat
    /// stays on in each group.
    /// </summary>
    void SetTypeCatGridFirst(GameObject obj)
    {
        obj.transform.GetChild(4).GetChild(0).GetChild(0).gameObject.SetActive(false);
        obj.transform.GetChild(4).GetChild(0).GetChild(1).gameObject.SetActive(false);
        obj.transform.GetChild(4).GetChild(0).GetChild(2).gameObject.SetActive(false);

        obj.transform.GetChild(4).GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
        obj.transform.GetChild(4).GetChild(1).GetChild(1).GetChild(0).gameObject.SetActive(false);
        obj.transform.GetChild(4).GetChild(1).GetChild(2).GetChild(0).gameObject.SetActive(false);
        obj.transform.GetChild(4).GetChild(1).GetChild(3).GetChild(0).gameObject.SetActive(false);

        obj.transform.GetChild(4).GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
        obj.transform.GetChild(4).GetChild(1).GetChild(1).GetChild(1).gameObject.SetActive(false);
        obj.transform.GetChild(4).GetChild(1).GetChild(2).GetChild(1).gameObject.SetActive(false);
        obj.transform.GetChild(4).GetChild(1).GetChild(3).GetChild(1).gameObject.SetActive(false);

        obj.transform.GetChild(4).GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
        obj.transform.GetChild(4).GetChild(1).GetChild(1).GetChild(2).gameObject.SetActive(false);
        obj.transform.GetChild(4).GetChild(1).GetChild(2).GetChild(2).gameObject.SetActive(false);
        obj.transform.GetChild(4).GetChild(1).GetChild(3).GetChild(2).gameObject.SetActive(false);

        switch (indexTypeCat)
        {
            case 0:
                obj.transform.GetChild(4).GetChild(0).GetChild(0).gameObject.SetActive(true);
                obj.transform.GetChild(4).GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);
                obj.transform.GetChild(4).GetChild(1).GetChild(1).GetChild(0).gameObject.SetActive(true);
                obj.transform.GetChild(4).GetChild(1).GetChild(2).GetChild(0).gameObject.SetActive(true);
                obj.transform.GetChild(4).GetChild(1).GetChild(3).GetChild(0).gameObject.SetActive(true);
                break;
            case 1:
                obj.transform.GetChild(4).GetChild(0).GetChild(1).gameObject.SetActive(true);
                obj.transform.GetChild(4).GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);
                obj.transform.GetChild(4).GetChild(1).GetChild(1).GetChild(1).gameObject.SetActive(true);
                obj.transform.GetChild(4).GetChild(1).GetChild(2).GetChild(1).gameObject.SetActive(true);
                obj.transform.GetChild(4).GetChild(1).GetChild(3).GetChild(1).gameObject.SetActive(true);
                break;
            case 2:
                obj.transform.GetChild(4).GetChild(0).GetChild(2).gameObject.SetActive(true);
                obj.transform.GetChild(4).GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(true);
                obj.transform.GetChild(4).GetChild(1).GetChild(1).GetChild(2).gameObject.SetActive(true);
                obj.transform.GetChild(4).GetChild(1).GetChild(2).GetChild(2).gameObject.SetActive(true);
                obj.transform.GetChild(4).GetChild(1).GetChild(3).GetChild(2).gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Seeds the pool with every child of transBtnGrid in sibling order; Start calls it once.
    /// </summary>
    void GetListBtn()
    {
        for (int i = 0; i < transBtnGrid.childCount; i++)
        {
            ListBtnGridBegine.Add(transBtnGrid.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Moves one pooled button into each child of trans, always taking the pool front, snapping it
    /// to the child's world position and parenting it under that child. The pool must hold at least
    /// trans.childCount buttons.
    /// </summary>
    void SetObjBtnGrid(Transform trans)
    {
        for (int i = 0; i < trans.childCount; i++)
        {
            ListBtnGridBegine[0].transform.position = trans.GetChild(i).position;
            ListBtnGridBegine[0].transform.SetParent(trans.GetChild(i));
            ListBtnGridBegine.Remove(ListBtnGridBegine[0]);
        }
    }

    /// <summary>
    /// Returns the current hint buttons to the pool. It turns off children 0-4, the two parts of
    /// child 4 and the five children of child 5, then moves each button under transBtnGrid, appends
    /// it to the pool and recolours the pool. ListObjHint itself is left as is; SetObjHint rebuilds
    /// it when the next level loads.
    /// </summary>
    void ChangerObjBtnConvertBegine()
    {
        for (int i = 0; i < ListObjHint.Count; i++)
        {
            ListObjHint[i].transform.GetChild(0).gameObject.SetActive(false);
            ListObjHint[i].transform.GetChild(1).gameObject.SetActive(false);
            ListObjHint[i].transform.GetChild(2).gameObject.SetActive(false);
            ListObjHint[i].transform.GetChild(3).gameObject.SetActive(false);
            ListObjHint[i].transform.GetChild(4).gameObject.SetActive(false);

            ListObjHint[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(false);
            ListObjHint[i].transform.GetChild(4).GetChild(1).gameObject.SetActive(false);

            ListObjHint[i].transform.GetChild(5).GetChild(0).gameObject.SetActive(false);
            ListObjHint[i].transform.GetChild(5).GetChild(1).gameObject.SetActive(false);
            ListObjHint[i].transform.GetChild(5).GetChild(2).gameObject.SetActive(false);
            ListObjHint[i].transform.GetChild(5).GetChild(3).gameObject.SetActive(false);
            ListObjHint[i].transform.GetChild(5).GetChild(4).gameObject.SetActive(false);

            // Reparenting detaches the button from the level, so the level's later Destroy does
            // not take it along.
            ListObjHint[i].transform.SetParent(transBtnGrid);
            ListBtnGridBegine.Add(ListObjHint[i]);
        }

        SetColorDuong();
    }

    /// <summary>
    /// Builds level indexLevel (1-based) under transParrentLevel. Cell sprites are turned off, the
    /// instance is activated, buttons are placed and the hint is parsed. The cells are then listed
    /// and registered in the grid arrays before SetObjHint and the start-cell setup, which both
    /// read them.
    /// </summary>
    public void ChooseLoadLevel(int indexLevel)
    {
        GameObject tmpLevel = Instantiate(objLevel[indexLevel - 1], transBtn.position, Quaternion.identity, transParrentLevel);

        for (int i = 0; i < tmpLevel.transform.childCount; i++)
        {
            // Every direct child of the level must carry a SpriteRenderer, or GetComponent returns
            // null and this line throws.
            tmpLevel.transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }

        tmpLevel.SetActive(true);
        SetObjBtnGrid(tmpLevel.transform);

        if (!designHint)
        {
            ReadSuggestHint(tmpLevel);
        }

        // From here transBtn names the live level, so the next ChooseLoadLevel spawns at its
        // position.
        transBtn = tmpLevel.transform;
        // The path always begins at the first cell's child 0, the button placed there by
        // SetObjBtnGrid; SetAddList never removes index 0.
        BtnGrid.Add(transBtn.GetChild(0).GetChild(0).gameObject);
        SetTypeCatGridFirst(transBtn.GetChild(0).GetChild(0).gameObject);

        for (int i = 0; i < transBtn.childCount; i++)
        {
            TransBtnArray.Add(transBtn.GetChild(i).gameObject);
        }

        for (int i = 0; i < TransBtnArray.Count; i++)
        {
            // Cells are located by local position, so their coordinates must map inside the 9-by-7
            // grid: local (-3, 4.5) is row 0, column 0, and (3, -3.5) is row 8, column 6.
            ConvertPositionToArray(TransBtnArray[i].transform.localPosition.x, TransBtnArray[i].transform.localPosition.y, TransBtnArray[i]);
        }

        SetObjHint();

        // Child 4 of the start button holds the two pieces SetCatBody switches between.
        BtnGrid[0].transform.GetChild(4).gameObject.SetActive(true);

        SetCatBody(1);
        // Cat and target both snap to the start cell so MoveCat does not glide across from the
        // previous level's end.
        transCat.position = BtnGrid[0].transform.position;
        target.position = BtnGrid[0].transform.position;
    }

    /// <summary>
    /// Type 1, used for a one-cell path, shows the start button's 4/0 piece and hides the moving
    /// cat. Any other type hides 4/0 and shows the cat; with two or more path cells it also shows
    /// 4/1 with exactly one of its children. That child is the opposite of where the first cell
    /// lies from the second: first cell left (0) shows child 1, right (1) child 0, above (2) child
    /// 3, below (3) child 2.
    /// </summary>
    public void SetCatBody(int type)
    {
        if (type == 1)
        {
            BtnGrid[0].transform.GetChild(4).GetChild(0).gameObject.SetActive(true);
            BtnGrid[0].transform.GetChild(4).GetChild(1).gameObject.SetActive(false);
            transCat.gameObject.SetActive(false);
        }
        else
        {
            BtnGrid[0].transform.GetChild(4).GetChild(0).gameObject.SetActive(false);

            if (BtnGrid.Count >= 2)
            {
                indexDir = CheckElement4BesideBack(BtnGrid[0].transform.parent.gameObject, BtnGrid[1].transform.parent.gameObject);

                BtnGrid[0].transform.GetChild(4).GetChild(1).GetChild(0).gameObject.SetActive(false);
                BtnGrid[0].transform.GetChild(4).GetChild(1).GetChild(1).gameObject.SetActive(false);
                BtnGrid[0].transform.GetChild(4).GetChild(1).GetChild(2).gameObject.SetActive(false);
                BtnGrid[0].transform.GetChild(4).GetChild(1).GetChild(3).gameObject.SetActive(false);

                switch (indexDir)
                {
                    case 0:
                        BtnGrid[0].transform.GetChild(4).GetChild(1).GetChild(1).gameObject.SetActive(true);
                        break;
                    case 1:
                        BtnGrid[0].transform.GetChild(4).GetChild(1).GetChild(0).gameObject.SetActive(true);
                        break;
                    case 2:
                        BtnGrid[0].transform.GetChild(4).GetChild(1).GetChild(3).gameObject.SetActive(true);
                        break;
                    case 3:
                        BtnGrid[0].transform.GetChild(4).GetChild(1).GetChild(2).gameObject.SetActive(true);
                        break;
                }

                BtnGrid[0].transform.GetChild(4).GetChild(1).gameObject.SetActive(true);
            }

            transCat.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Handles button obj, which must sit in a cell because adjacency is tested on its parent.
    /// Nothing changes unless that cell is next to the last path cell. A new cell is appended, the
    /// second-last cell steps back one, and an earlier path cell cuts the path back to it. The
    /// start-cell body is then refreshed from the path length.
    /// </summary>
    public void SetAddList(GameObject obj)
    {
        if (isWin)
        {
            return;
        }

        indexDir = CheckElement4Beside(BtnGrid[BtnGrid.Count - 1].transform.parent.localPosition.x, BtnGrid[BtnGrid.Count - 1].transform.parent.localPosition.y, obj.transform.parent.gameObject);
        
        if (indexDir != -1)
        {
            // New cell: obj turns on the child with the opposite code (0 with 1, 2 with 3), and
            // the cat turns by indexDir itself.
            if (!BtnGrid.Contains(obj))
            {
                switch (indexDir)
                {
                    case 0:
                        obj.transform.GetChild(1).gameObject.SetActive(true);
                        SetRotateCat(0);
                        break;
                    case 1:
                        obj.transform.GetChild(0).gameObject.SetActive(true);
                        SetRotateCat(1);
                        break;
                    case 2:
                        obj.transform.GetChild(3).gameObject.SetActive(true);
                        SetRotateCat(2);
                        break;
                    case 3:
                        obj.transform.GetChild(2).gameObject.SetActive(true);
                        SetRotateCat(3);
                        break;
                }

                ManagerMusic.Instance.CatMove();

                BtnGrid.Add(obj);

                switch (chooseLevel)
                {
                    case 1:
                        ManagerCanvas.Instance.IntroLevel(-1);
                        break;
                    case 2:
                        ManagerCanvas.Instance.IntroLevel(-1);
                        break;
                }

                // Path entries are distinct and each cell holds one button, so equal counts mean
                // every cell of the level is on the path.
                if (BtnGrid.Count == TransBtnArray.Count)
                {
                    ManagerCanvas.Instance.WinPanel();
                    isWin = true;
                }

                // Animator Index 1 is set on the active cat variant when it moves; MoveCat sets it
                // back to 0 once the cat has rested.
                switch (indexTypeCat)
                {
                    case 0:
                        if (transCat.GetChild(0).gameObject.activeInHierarchy)
                        {
                            transCat.GetChild(0).gameObject.GetComponent<Animator>().SetInteger("Index", 1);
                        }

                        break;
                    case 1:
                        if (transCat.GetChild(1).gameObject.activeInHierarchy)
                        {
                            transCat.GetChild(1).gameObject.GetComponent<Animator>().SetInteger("Index", 1);
                        }

                        break;
                    case 2:
                        if (transCat.GetChild(2).gameObject.activeInHierarchy)
                        {
                            transCat.GetChild(2).gameObject.GetComponent<Animator>().SetInteger("Index", 1);
                        }

                        break;
                }

                // Clearing the flag lets MoveCat start a fresh rest timer when the cat reaches the
                // new target.
                isIdleCat = false;
                target.position = obj.transform.position;
            }
            else
            {
                // obj is on the path and is not its last entry, since no cell neighbours itself;
                // so the path has at least two entries and index Count - 2 is valid.
                if (BtnGrid[BtnGrid.Count - 2] == obj)
                {
                    SetDisChildBtn(BtnGrid[BtnGrid.Count - 1]);
                    BtnGrid.Remove(BtnGrid[BtnGrid.Count - 1]);
                    ManagerMusic.Instance.CatMove();

                    // With two or more entries left, CheckElement4BesideBack reports where the
                    // previous cell lies from the new end, and the switch below turns the cat by
                    // the opposite code. A previous cell on the left (0) therefore gives turn 1.
                    // With one entry left, indexDir keeps the code computed at the top of the
                    // method.
                    if (BtnGrid.Count >= 2)
                    {
                        indexDir = CheckElement4BesideBack(BtnGrid[BtnGrid.Count - 2].transform.parent.gameObject, BtnGrid[BtnGrid.Count - 1].transform.parent.gameObject);
                    }

                    switch (indexDir)
                    {
                        case 0:
                            SetRotateCat(1);
                            break;
                        case 1:
                            SetRotateCat(0);
                            break;
                        case 2:
                            SetRotateCat(3);
                            break;
                        case 3:
                            SetRotateCat(2);
                            break;
                    }

                    switch (indexTypeCat)
                    {
                        case 0:
                            if (transCat.GetChild(0).gameObject.activeInHierarchy)
                            {
                                transCat.GetChild(0).gameObject.GetComponent<Animator>().SetInteger("Index", 1);
                            }

                            break;
                        case 1:
                            if (transCat.GetChild(1).gameObject.activeInHierarchy)
                            {
                                transCat.GetChild(1).gameObject.GetComponent<Animator>().SetInteger("Index", 1);
                            }

                            break;
                        case 2:
                            if (transCat.GetChild(2).gameObject.activeInHierarchy)
                            {
                                transCat.GetChild(2).gameObject.GetComponent<Animator>().SetInteger("Index", 1);
                            }

                            break;
                    }

                    isIdleCat = false;
                    target.position = BtnGrid[BtnGrid.Count - 1].transform.position;
                }
                else
                {
                    // obj is an earlier path cell that is also next to the current end.
                    indexInList = BtnGrid.IndexOf(obj);

                    // Back to the start: the cat resets to turn 3 and every entry after index 0 is
                    // removed. i holds the starting count, so Count - 1 removals are made; a
                    // 6-entry path loses 5.
                    if (indexInList == 0)
                    {
                        SetRotateCat(3);
                        for (int i = BtnGrid.Count, j = 1; j < i; j++)
                        {
                            SetDisChildBtn(BtnGrid[1]);
                            BtnGrid.Remove(BtnGrid[1]);
                            ManagerMusic.Instance.CatMove();
                        }

                        target.position = BtnGrid[indexInList].transform.position;
                    }
                    else
                    {
                        // Cut back to entry indexInList: the cat turns the way it entered that
                        // cell from entry indexInList - 1. The Count - indexInList - 1 later
                        // entries are then removed from position indexInList + 1; with count 7 and
                        // index 3, three are removed.
                        indexDir = CheckElement4Beside(BtnGrid[indexInList - 1].transform.parent.localPosition.x, BtnGrid[indexInList - 1].transform.parent.localPosition.y, BtnGrid[indexInList].transform.parent.gameObject);

                        switch (indexDir)
                        {
                            case 0:
                                SetRotateCat(0);
                                break;
                            case 1:
                                SetRotateCat(1);
                                break;
                            case 2:
                                SetRotateCat(2);
                                break;
                            case 3:
                                SetRotateCat(3);
                                break;
                        }

                        for (int i = BtnGrid.Count - indexInList - 1, j = 0; j < i; j++)
                        {
                            SetDisChildBtn(BtnGrid[indexInList + 1]);
                            BtnGrid.Remove(BtnGrid[indexInList + 1]);
                            ManagerMusic.Instance.CatMove();
                        }

                        target.position = BtnGrid[indexInList].transform.position;
                    }
                }
            }
        }

        // A path longer than one shows the cat and the 4/1 piece; a one-cell path shows the 4/0
        // piece instead.
        if (BtnGrid.Count > 1)
        {
            SetCatBody(0);
        }
        else if (BtnGrid.Count == 1)
        {
            SetCatBody(1);
        }
    }

    /// <summary>
    /// Turns off children 0-3 of a button leaving the path; children 4 and 5 keep their state.
    /// </summary>
    void SetDisChildBtn(GameObject obj)
    {

        for (int i = 0; i < 4; i++)
        {
            obj.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Registers a cell at row (int)|4.5 - y| and column (int)|-3 - x| from its local position;
    /// local (-1, 2.5) gives row 2, column 2. A position that maps past 8 rows or 6 columns throws
    /// IndexOutOfRangeException.
    /// </summary>
    void ConvertPositionToArray(float x, float y, GameObject obj)
    {
        info.iIndex = (int)Mathf.Abs(4.5f - y);
        info.jIndex = (int)Mathf.Abs(-3 - x);
        InputMath[info.iIndex, info.jIndex] = 1;
        InputObjMath[info.iIndex, info.jIndex] = obj;
    }

    /// <summary>
    /// Returns where obj, a cell, lies around the cell at local (x, y) by comparing obj with the
    /// four neighbour slots of InputObjMath, bounds-checked to rows 0-8 and columns 0-6. For
    /// example, from row 2, column 2, obj stored at [2, 1] gives 0. If no slot matches, it returns
    /// -1.
    /// </summary>
    int CheckElement4Beside(float x, float y, GameObject obj)
    {
        int index = -1;
        info.iIndex = (int)Mathf.Abs(4.5f - y);
        info.jIndex = (int)Mathf.Abs(-3 - x);

        //left
        if ((info.jIndex - 1 >= 0) && (InputObjMath[info.iIndex, info.jIndex - 1] == obj))
        {
            index = 0;
        }

        //right
        if ((info.jIndex + 1 <= 6) && (InputObjMath[info.iIndex, info.jIndex + 1] == obj))
        {
            index = 1;
        }

        //up
        if ((info.iIndex - 1 >= 0) && (InputObjMath[info.iIndex - 1, info.jIndex] == obj))
        {
            index = 2;
        }

        // Down: the next row, bounded by the last row index 8.
        if ((info.iIndex + 1 <= 8) && (InputObjMath[info.iIndex + 1, info.jIndex] == obj))
        {
            index = 3;
        }

        return index;
    }

    /// <summary>
    /// Where obj1 lies seen from obj2 in grid indices, using the same codes as CheckElement4Beside. A
    /// column difference overrides a row difference because it is tested last; -1 means both
    /// objects map to the same cell.
    /// </summary>
    int CheckElement4BesideBack(GameObject obj1, GameObject obj2)
    {
        float x1 = obj1.transform.localPosition.x;
        float x2 = obj2.transform.localPosition.x;
        float y1 = obj1.transform.localPosition.y;
        float y2 = obj2.transform.localPosition.y;

        Info info1, info2;
        int index = -1;

        // Same position-to-index mapping as ConvertPositionToArray, done for both objects without
        // reading or writing the arrays.
        info1.iIndex = (int)Mathf.Abs(4.5f - y1);
        info1.jIndex = (int)Mathf.Abs(-3 - x1);

        info2.iIndex = (int)Mathf.Abs(4.5f - y2);
        info2.jIndex = (int)Mathf.Abs(-3 - x2);

        //up
        if ((info1.iIndex - info2.iIndex) < 0)
        {
            index = 2;
        }

        //down
        if ((info1.iIndex - info2.iIndex) > 0)
        {
            index = 3;
        }

        //right
        if ((info1.jIndex - info2.jIndex) > 0)
        {
            index = 1;
        }

        //left
        if ((info1.jIndex - info2.jIndex) < 0)
        {
            index = 0;
        }

        return index;
    }

    /// <summary>
    /// Moves the cat toward target by at most speed * deltaTime each frame; MoveTowards does not
    /// overshoot. Within 0.02 it starts the rest timer, and after more than 0.2 s it sets the
    /// active variant's Animator Index to 0. While the cat stays on target the timer restarts each
    /// time, so Index 0 is set again about every 0.2 s.
    /// </summary>
    void MoveCat()
    {
        xDistance = Vector2.Distance(transCat.position, target.position);

        if (xDistance > 0.02f)
        {
            float step = speed * Time.deltaTime;
            transCat.position = Vector3.MoveTowards(transCat.position, target.position, step);
        }
        else
        {
            if (!isIdleCat)
            {
                SetIdleCat();
            }
        }

        if (isIdleCat)
        {
            timerIdleCat += Time.deltaTime;

            if (timerIdleCat > timerDelayIdleCat)
            {
                timerIdleCat = 0;
                isIdleCat = false;

                switch (indexTypeCat)
                {
                    case 0:
                        if (transCat.GetChild(0).gameObject.activeInHierarchy)
                        {
                            transCat.GetChild(0).gameObject.GetComponent<Animator>().SetInteger("Index", 0);
                        }

                        break;
                    case 1:
                        if (transCat.GetChild(1).gameObject.activeInHierarchy)
                        {
                            transCat.GetChild(1).gameObject.GetComponent<Animator>().SetInteger("Index", 0);
                        }

                        break;
                    case 2:
                        if (transCat.GetChild(2).gameObject.activeInHierarchy)
                        {
                            transCat.GetChild(2).gameObject.GetComponent<Animator>().SetInteger("Index", 0);
                        }

                        break;
                }
            }
        }
    }

    /// <summary>
    /// Restarts the rest countdown that MoveCat advances toward timerDelayIdleCat.
    /// </summary>
    public void SetIdleCat()
    {
        timerIdleCat = 0;
        isIdleCat = true;
    }

    /// <summary>
    /// Turns the cat about z by direction code: 0 (left) to -90 degrees, 1 (right) to 90, 2 (up) to
    /// 180, 3 (down) to 0.
    /// </summary>
    void SetRotateCat(int type)
    {
        switch (type)
        {
            case 0:
                transCat.localEulerAngles = new Vector3(0, 0, -90);
                break;
            case 1:
                transCat.localEulerAngles = new Vector3(0, 0, 90);
                break;
            case 2:
                transCat.localEulerAngles = new Vector3(0, 0, 180);
                break;
            case 3:
                transCat.localEulerAngles = new Vector3(0, 0, 0);
                break;
        }
    }

    void Update()
    {
        MoveCat();
    }

    /// <summary>
    /// Logs the path as each cell's sibling index followed by '-', the format ReadSuggestHint
    /// parses, so a path traced in play yields a hint string. A path through cells 0, 1 and 8 logs
    /// "0-1-8-".
    /// </summary>
    public void ReadHint()
    {
        hint = string.Empty;
        for (int i = 0; i < BtnGrid.Count; i++)
        {
            hint += BtnGrid[i].transform.parent.GetSiblingIndex() + "-";
        }

        Debug.Log(hint);
    }
}

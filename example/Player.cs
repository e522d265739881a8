// Does the engine's part for a player: starts the scene, takes typed commands (taps, clicks, the
// back key, time passing) and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
    public readonly GameScene scene;
    /// <summary>
    /// Set when Application.quitting fires. Program stops reading commands once it is true.
    /// </summary>
    public bool quit;

    /// <summary>Settings are "Component.field=value": inspector values set before the scene wakes.</summary>
    public Player(string prefsPath, params string[] settings)
    {
        SceneManager.Reset();
        PlayerPrefs.path = prefsPath;
        scene = new GameScene();
        foreach (string setting in settings)
        {
            // Splits on both '.' and '=', so "Manager.speed=20" gives Manager, speed and 20.
            string[] parts = setting.Split('.', '=');
            // Takes the first component with that type name among all roots and their descendants,
            // inactive ones included. A name with no match throws from First.
            Component component = scene.roots.SelectMany(r => r.GetComponentsInChildren<Component>(true)).First(x => x.GetType().Name == parts[0]);
            FieldInfo field = component.GetType().GetField(parts[1]);
            // Converted with the invariant culture, so "0.5" means one half whatever the machine's
            // locale.
            field.SetValue(component, Convert.ChangeType(parts[2], field.FieldType, CultureInfo.InvariantCulture));
        }

        Application.quitting += () => quit = true;
        // Settings are applied before the scene is woken. One second then runs so the first screen
        // shows a settled title.
        SceneManager.Wake(scene.roots.ToArray());
        SceneManager.Run(1);
    }

    /// <summary>Performs one command, then lets one second of frames run.</summary>
    public void Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "click":
                // Canvas buttons on screen are tried first, and only then level buttons and tiles,
                // which Buttons leaves out. Among same-named matches the last in hierarchy order
                // wins, e.g. Hand in Intro2 over Intro1.
                Button button = Buttons().LastOrDefault(b => b.gameObject.name == words[1]) ?? scene.shownElsewhere.OfType<Button>().LastOrDefault(b => b.gameObject.name == words[1] && Clickable(b));
                if (button == null)
                {
                    Console.WriteLine("no button " + words[1] + " on screen");
                }

                // An unknown name prints the note and invokes nothing, but the second of time
                // below still runs.
                button?.onClick.Invoke();
                break;
            case "tap":
                Transform cell = Cell(int.Parse(words[1]), int.Parse(words[2]));
                // An empty place, or a cell outside the open top modal, is ignored without a
                // message.
                if (cell != null && Clickable(cell.GetChild(0)))
                {
                    cell.GetChild(0).GetComponent<Button>().onClick.Invoke();
                }

                break;
            case "back":
                SceneManager.PressKey(KeyCode.Escape);
                break;
            case "wait":
                SceneManager.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "remote":
                RemoteSettings.Deliver(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "tt":
                // Both TT fields point at one new Grid object. TT is woken alone, runs one frame
                // and is then destroyed, which takes effect at the end of that frame.
                var designer = new GameObject("TT");
                TT tt = designer.AddComponent<TT>();
                tt.indexLevelChoose = int.Parse(words[1]);
                tt.numerTry = words.Length > 2 ? int.Parse(words[2]) : 1000;
                tt.transGrid = tt.transBtn = new GameObject("Grid").transform;
                tt.transBtn.SetParent(designer.transform);
                SceneManager.Wake(designer);
                SceneManager.Run(SceneManager.frameTime);
                UnityEngine.Object.Destroy(designer);
                break;
            default:
                // The help text returns before the second of time below, so the game is left as it
                // was.
                Console.WriteLine("commands: click NAME, tap ROW COL, back, wait SECONDS, remote KEY VALUE, tt LEVEL [TRIES], quit");
                return;
        }

        SceneManager.Run(1);
    }

    /// <summary>The buttons on screen that can be pressed: those of the top open panel that covers the rest, else all.</summary>
    public Button[] Buttons()
    {
        // Hierarchy order under the canvas is kept, which click's LastOrDefault relies on.
        return scene.canvas.GetComponentsInChildren<Button>(true).Where(b => !scene.shownElsewhere.Contains(b) && Clickable(b)).ToArray();
    }

    bool Clickable(Component c)
    {
        // top is the open modal built latest. With none open, the loop below is skipped and only
        // activity counts.
        GameObject top = scene.modals.LastOrDefault(m => m.activeInHierarchy);
        Transform t = c.transform;
        // Walks up from c until it reaches top; t ends null when c lies outside top. For example,
        // with Pause open, Start on Title walks up to Canvas and then null, so it can't be
        // pressed.
        while (top != null && t != null && t != top.transform)
        {
            t = t.parent;
        }

        return c.gameObject.activeInHierarchy && t != null;
    }

    /// <summary>The current level's cell at a grid place, if play is open and the level has one there.</summary>
    public Transform Cell(int row, int col)
    {
        Transform level = Manager.Instance.transBtn;
        // The play check sits in the loop condition, so with Play closed no cell is found.
        for (int i = 0; scene.play.activeInHierarchy && i < level.childCount; i++)
        {
            Transform cell = level.GetChild(i);
            if (Place(cell) == (row, col) && cell.childCount > 0)
            {
                return cell;
            }
        }

        return null;
    }

    static (int row, int col) Place(Transform cell)
    {
        // The inverse of Level's placement: localPosition (-1, 1.5) gives row round(3) = 3 and
        // column round(2) = 2.
        return ((int)Math.Round(4.5f - cell.localPosition.y), (int)Math.Round(cell.localPosition.x + 3));
    }

    public string Screen()
    {
        var s = new StringBuilder("== ");
        s.AppendLine(string.Join(", ", scene.panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
        // Only the first child is checked for the Blur ending.
        s.AppendLine("buttons: " + string.Join(", ", Buttons().Select(b => b.gameObject.name + (b.transform.childCount > 0 && b.transform.GetChild(0).gameObject.name.EndsWith("Blur") && b.transform.GetChild(0).gameObject.activeSelf ? " (blurred)" : ""))));
        foreach (Text text in scene.canvas.GetComponentsInChildren<Text>(true))
        {
            // For a label whose parent has no Button, the lookup gives null, which the set doesn't
            // contain, so the label prints.
            if (text.gameObject.activeInHierarchy && text.text != "" && !scene.shownElsewhere.Contains(text.transform.parent.GetComponent<Button>()))
            {
                s.AppendLine("  " + text.gameObject.name + ": " + text.text.Trim());
            }
        }

        ManagerMusic music = ManagerMusic.Instance;
        s.AppendLine("music: " + (music.backGround.isPlaying ? "menu" : music.backGroundGamePlay.isPlaying ? "play" : "off")
            + ", icons: sound " + (music.transSound.GetChild(1).gameObject.activeSelf ? "on" : "off")
            + ", music " + (music.transMusic.GetChild(1).gameObject.activeSelf ? "on" : "off"));
        foreach (GameObject list in scene.packLists.Where(l => l.activeInHierarchy))
        {
            Level(s, list);
        }

        if (scene.play.activeInHierarchy)
        {
            Grid(s);
        }

        return s.ToString();
    }

    /// <summary>Each level button: # locked, g gift mark, &gt; current, * cleared, o open.</summary>
    static void Level(StringBuilder s, GameObject list)
    {
        Button[] buttons = list.GetComponentsInChildren<Button>(true).ToArray();
        for (int i = 0; i < buttons.Length; i++)
        {
            Transform b = buttons[i].transform;
            // Child 3 is the lock and its child 0 the gift mark. An unlocked button shows > and/or
            // *, and o when neither, e.g. "07#g", "12>*" or "30o".
            string state = b.GetChild(3).gameObject.activeSelf ? "#" + (b.GetChild(3).GetChild(0).gameObject.activeSelf ? "g" : " ")
                : (b.GetChild(0).gameObject.activeSelf ? ">" : "") + (b.GetChild(1).gameObject.activeSelf ? "*" : "");
            // Ten buttons per line, so a pack's 60 print on 6 lines.
            s.Append((b.gameObject.name + (state == "" ? "o" : state)).PadRight(5)).Append(i % 10 == 9 ? "\n" : "");
        }
    }

    /// <summary>Each cell: its place on the path (S the start) or o, h where a hint mark shows, @ where the cat stands.</summary>
    void Grid(StringBuilder s)
    {
        Manager manager = Manager.Instance;
        s.AppendLine("grid:   0    1    2    3    4    5    6");
        for (int row = 0; row < 9; row++)
        {
            s.Append(row.ToString().PadLeft(5));
            for (int col = 0; col < 7; col++)
            {
                Transform cell = Cell(row, col);
                string token = ".";
                if (cell != null)
                {
                    GameObject tile = cell.GetChild(0).gameObject;
                    // The tile's index in BtnGrid: 0 prints S and a negative index prints o.
                    int step = manager.BtnGrid.IndexOf(tile);
                    token = step == 0 ? "S" : step > 0 ? step.ToString() : "o";
                    // Child 5 of a tile is Hint, and its child 4 is Mark.
                    token += tile.transform.GetChild(5).GetChild(4).gameObject.activeSelf ? "h" : "";
                    // The cat counts as standing on a cell within half a world unit of the cell's
                    // position.
                    token += manager.transCat.gameObject.activeSelf && Vector2.Distance(manager.transCat.position, cell.position) < 0.5f ? "@" : "";
                }

                s.Append(token.PadLeft(5));
            }

            s.AppendLine();
        }
    }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a fresh scene, built as example/ builds it, on its own prefs file, and reads what was printed.</summary>
public abstract class Play : IDisposable
{
    readonly string prefs = System.IO.Path.GetTempFileName();
    readonly TextWriter console = Console.Out;
    StringWriter output = new StringWriter();
    protected Player player;

    protected Play()
    {
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected static ManagerCanvas Canvas => ManagerCanvas.Instance;
    protected static Manager Game => Manager.Instance;

    /// <summary>Prefs saved before the launch, as "Key=value" lines.</summary>
    protected void Saved(params string[] lines) => File.WriteAllLines(prefs, lines);

    protected void Launch(params string[] settings) => player = new Player(prefs, settings);

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            player.Do(command);
        }
    }

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);

    /// <summary>From the title, through the menu and the pack's list, until the go flight has ended.</summary>
    protected void Open(int level)
    {
        Do("click Start", "click Pack" + ((level - 1) / 60 + 1), "click " + ((level - 1) % 60 + 1).ToString("00"), "wait 0.5");
    }

    /// <summary>The cells of the level's stored solution, in order, as (row, column).</summary>
    protected static (int row, int col)[] Path(int level)
    {
        Transform prefab = Game.objLevel[level - 1].transform;
        return prefab.GetComponent<Hint>().hint.Split('-', StringSplitOptions.RemoveEmptyEntries)
            .Select(i => prefab.GetChild(int.Parse(i)).localPosition)
            .Select(p => ((int)Math.Round(4.5f - p.y), (int)Math.Round(p.x + 3))).ToArray();
    }

    protected void Tap((int row, int col) cell) => Do($"tap {cell.row} {cell.col}");

    /// <summary>Taps the rest of the stored solution, then lets the win play out.</summary>
    protected void Solve()
    {
        foreach (var (row, col) in Path(Game.chooseLevel).Skip(Game.BtnGrid.Count))
        {
            player.Cell(row, col).GetChild(0).GetComponent<Button>().onClick.Invoke();
        }

        SceneManager.Run(2);
    }

    protected static int HintMarks() => Game.TransBtnArray.Count(c => c.transform.GetChild(0).GetChild(5).GetChild(4).gameObject.activeSelf);

    protected static int CatColour() => Enumerable.Range(0, 3).Single(i => Game.transCat.GetChild(i).gameObject.activeSelf);
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays on a fresh save folder holding a copy of the card table.</summary>
public abstract class Play : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "cards-" + Guid.NewGuid().ToString("N"));
    static readonly string[] Table = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "csv", "card.csv"));
    readonly TextWriter console = Console.Out;

    /// <summary>What the game printed, script exceptions included.</summary>
    protected readonly StringWriter Log = new StringWriter();

    protected Play()
    {
        Directory.CreateDirectory(Path.Combine(Dir, "csv"));
        File.WriteAllLines(Path.Combine(Dir, "csv", "card.csv"), Table);
        Application.dataPath = Dir;
        CreateCard.isNuoHuo = 0;
        Console.SetOut(Log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Dir, true);
    }

    protected string Read(string file) => File.ReadAllText(Path.Combine(Dir, file));
    protected bool Saved(string file) => File.Exists(Path.Combine(Dir, file));
    protected void Write(string file, string text) => File.WriteAllText(Path.Combine(Dir, file), text);
    protected string[] Deck() => Read("playerCards.csv").Split('\n', StringSplitOptions.RemoveEmptyEntries);

    protected static GameObject Find(string path) => GameObject.Find(path);
    protected static string Label(string path) => Find(path).GetComponent<Text>().text;
    protected static Vector3 Scale(string path) => Find(path).transform.localScale;
    protected static Vector3 Position(string path) => Find(path).transform.localPosition;
    protected static bool On(string path) => Find(path).GetComponent<Button>().interactable;
    protected static int Children(string path) => Find(path).transform.childCount;

    /// <summary>The card table's row for a card, as the deck file holds it.</summary>
    protected static string Card(string name, int star) => Table.Single(r => r.Split(',')[2] == name && r.Split(',')[3] == star.ToString());

    /// <summary>
    /// Arranges a saved run: stats (coins, energy, hand, health, max health, exp, max exp, monsters
    /// left), events as key,value pairs shown at x -151, 0, 151, and the deck; then starts at the
    /// title, which loads the card table, and continues to the map.
    /// </summary>
    protected void Saved(string stats, string events, params string[] deck)
    {
        Write("data.csv", stats);
        Write("event.csv", events.Replace(' ', '\n') + "\n");
        Write("cPosition.csv", "-151,0,151");
        Write("playerCards.csv", string.Join("\r\n", deck) + "\r\n");
        Host.Start("1");
        Host.Click("Canvas/btn_Continue");
    }

    /// <summary>A new game from the title: the starting deck is drawn and the map shown.</summary>
    protected static void NewGame()
    {
        Host.Start("1");
        Host.Click("Canvas/btn_Start");
        Host.Click("Canvas/btn_GetCards");
        Host.Click("Canvas/btn_Next");
    }

    /// <summary>A fight against the given number of monsters left, entered from the map.</summary>
    protected void Fight(string stats, params string[] deck)
    {
        Saved(stats, "0,6 1,6 2,6", deck);
        Host.Click("Canvas/eventPool/0/btn_Event");
    }

    protected static CreateCard Dealer => Find("FaPai").GetComponent<CreateCard>();

    /// <summary>The prototype's card: its type and value, read from its picture's name.</summary>
    protected static (string type, int value) Proto(int card)
    {
        var name = Find(card.ToString()).GetComponent<SpriteRenderer>().sprite.name.Split('_');
        return (name[0], int.Parse(name[1]));
    }

    /// <summary>The first and second numbers of a label such as "7/20".</summary>
    protected static (int, int) Pair(string path)
    {
        var parts = Label(path).Split('/');
        return (int.Parse(parts[0]), int.Parse(parts[1]));
    }
}

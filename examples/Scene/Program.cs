/*
 * Drives scene_0 from standard input. It loads the scene, runs one frame of Step seconds and
 * prints the screen. It then reads commands until an empty line or the end of input, printing
 * again after each one. A click sends OnMouseDown to the object with that name. A nation command
 * finds a nation by name across every alliance and aims the human player's view at it. A wait runs
 * the host for the given seconds in Step-sized frames.
 */
using System;
using System.Globalization;
using System.Linq;
using Models;
using UnityEngine;

/// <summary>
/// The host: loads scene_0, runs the player loop and takes input lines — `click NAME`,
/// `nation NAME`, `wait SECONDS` — printing what the screen shows after each.
/// </summary>
public static class Program
{
    private const float Step = 0.1f;

    public static void Main()
    {
        SceneLoader.LoadScene0();
        Host.Frame(Step);
        Print();
        string line;
        // ReadLine returns null at the end of input, so both that and a blank line end the loop.
        while (!string.IsNullOrEmpty(line = Console.ReadLine()))
        {
            // A count of 2 keeps the rest of the line whole, so a name that contains spaces stays
            // one argument.
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "click":
                    // An unknown name finds nothing and is skipped quietly, but the screen is
                    // still printed.
                    GameObject.Find(arg)?.SendMessage("OnMouseDown");
                    break;
                case "nation":
                    // The name must match exactly, and the first match in alliance order wins.
                    NationModel nation = Shell.Instance.Game.Alliances.SelectMany(a => a.Nations).FirstOrDefault(n => n.Name == arg);
                    if (nation != null) GameObject.Find("Player1Control").GetComponent<PlayerView>().TargetNation(nation);
                    break;
                case "wait":
                    // The invariant culture makes "1.5" parse with a dot on any locale; text that
                    // is not a number throws and ends Main.
                    Host.Run(float.Parse(arg, CultureInfo.InvariantCulture), Step);
                    break;
                default:
                    Console.WriteLine("click NAME | nation NAME | wait SECONDS");
                    break;
            }
            Print();
        }
    }

    /// <summary>
    /// The HUD buttons' texts and sprites, the weapons in flight, each alliance's nations.
    /// </summary>
    public static void Print()
    {
        foreach (HUDButton b in HUD.Instance.GetComponentsInChildren<HUDButton>())
        {
            // Indexing spriteNames by spriteId gives the name of the sprite the button shows now.
            Console.WriteLine("{0}: {1} [{2}]", b.gameObject.name, b.statusText.shownText, b.button.spriteNames[b.button.spriteId]);
        }
        // Weapons in flight are found as children of IntroRocket, which is where launched aircraft
        // holders are placed.
        Console.WriteLine("in flight: " + string.Join(", ", GraphicsManager.Instance.IntroRocket.GetComponentsInChildren<Weapon>().Select(w => w.gameObject.name)));
        foreach (AllianceModel alliance in Shell.Instance.Game.Alliances)
        {
            Console.WriteLine("{0}{1}: {2}", alliance.Name, alliance.IsHuman ? " (you)" : "",
                string.Join(", ", alliance.Nations.Select(n => n.Name + " " + n.CurrentState)));
        }
        if (!Shell.Instance.Game.IsRunning) Console.WriteLine("game over");
    }
}

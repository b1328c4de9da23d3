/*
 * The host's part of the player: builds the scene, then runs the player loop on commands read
 * from standard input, one a line, and prints the screen after each.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Game game = Scene.Build();
        Engine.Frame();
        Print(game);
        string line;
        // Console.ReadLine gives null at the end of standard input, and that ends the run.
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A line of only spaces splits to no words and is dropped with no echo and no screen
            // print.
            if (words.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                Run(game, words);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is System.Reflection.TargetParameterCountException)
            {
                // An unknown command, a missing or unparsable argument, or a click whose argument
                // count does not fit the method lands here. The usage line is printed, the run
                // goes on, and the screen is still printed below.
                Console.WriteLine("commands: wait S | touch X Y | release | key NAME | click METHOD [ARG] | focus true|false");
            }
            Print(game);
        }
    }

    static void Run(Game game, string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // Runs round(S × 60) frames, so "wait 0.5" is 30 frames and "wait 0.001" rounds to
                // none; the return skips the extra frame at the end of Run.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "touch":
                Input.Hold(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "release":
                Input.Release();
                break;
            case "key":
                // Enum.Parse matches the name case-sensitively ("Escape", "Space") or takes a
                // number such as 27.
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                // The key acts in Game's Update after the HUD is set, so the next frame shows it.
                Engine.Frame();
                break;
            case "click":
                // With a third word the method gets one bool; without one, null means no
                // arguments.
                object[] arg = words.Length > 2 ? new object[] { bool.Parse(words[2]) } : null;
                (typeof(Game).GetMethod(words[1]) ?? throw new ArgumentException(words[1])).Invoke(game, arg);
                break;
            case "focus":
                Engine.SendFocus(bool.Parse(words[1]));
                break;
            default:
                throw new ArgumentException(words[0]);
        }
        // Every command but wait ends with one frame, so its effect is on the screen printed next;
        // key thus runs two frames.
        Engine.Frame();
    }

    static void Print(Game game)
    {
        // The cast to Vector2 drops z, so only the shield's x and y are shown.
        Console.WriteLine("state: " + game.CurrentState + "  shield: " + (game.Shield.activeSelf ? ((Vector2)game.Shield.transform.position).ToString() : "hidden"));
        PrintTexts(game.CanvasMain.transform);
    }

    static void PrintTexts(Transform t)
    {
        Text text = t.GetComponent<Text>();
        // Only texts active in the hierarchy are printed, so hidden HUD parts drop out of the
        // output while the walk still visits every child.
        if (text != null && t.gameObject.activeInHierarchy)
        {
            Console.WriteLine("  " + t.name + ": " + text.text);
        }
        for (int i = 0; i < t.childCount; i++)
        {
            PrintTexts(t.GetChild(i));
        }
    }
}

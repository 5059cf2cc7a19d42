/*
 * The start: builds the scene and runs it, reading one command a line from standard input and
 * running a frame after each (see README.md for the commands).
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene scene = Scene.Build();
        // One frame runs before the first description, so that the Start calls queued while the
        // scene was built have run.
        Engine.Step();
        Console.Write(Scene.Describe());
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") return;
            try
            {
                switch (words[0])
                {
                    case "tap": Engine.Tap(words[1]); break;
                    case "drag": scene.Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4])); break;
                    case "scroll": Engine.Scroll(scene.levelList, Number(words[1])); break;
                    // The key name must match a KeyCode member exactly; anything else makes
                    // Enum.Parse throw ArgumentException, which is caught below.
                    case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
                    case "wait": Engine.Run(Number(words[1])); break;
                    case "show": Console.Write(Scene.Describe()); break;
                    default: Console.WriteLine("Unknown command: " + words[0]); break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                Console.WriteLine("Usage: see README.md (" + line.Trim() + ")");
            }
            // Step runs at most one queued input action per frame, so frames continue until the
            // queue is empty: a drag queues 11 actions and takes 11 frames.
            do Engine.Step(); while (Engine.HasInput && !Engine.QuitRequested);
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same under any locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }
}

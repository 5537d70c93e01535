// Starts one of the example's scenes, runs a frame, then plays the host from standard input:
// one command a line, the scene's state printed after each.
//   dotnet run --project example -- menu|city|battle [vehicle]
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // No argument, or a name other than the three, leaves scene null; battle takes an optional
        // vehicle number and defaults to 0.
        ExampleScene scene = args.Length == 0 ? null : args[0] switch
        {
            "menu" => new MenuScene(),
            "city" => new CityScene(),
            "battle" => new BattleScene(args.Length > 1 ? int.Parse(args[1]) : 0),
            _ => null,
        };
        if (scene == null)
        {
            Console.WriteLine("usage: dotnet run --project example -- menu|city|battle [vehicle]");
            return 1;
        }
        // One frame runs first so each script's Start runs before the first state is printed.
        FrameLoop.Step();
        Console.WriteLine(scene.State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces give no empty words, so a blank line yields zero words and is
            // skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            try
            {
                // S seconds become Round(S × 60) frames, so 0.5 gives 30; invariant culture keeps
                // the decimal point fixed.
                if (words[0] == "wait")
                    FrameLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                else if (!scene.Command(words))
                {
                    // An unknown command prints no state.
                    Console.WriteLine("commands: wait S, " + scene.Commands);
                    continue;
                }
                Console.WriteLine(scene.State());
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                // A missing or unparsable argument, such as wait with no number, ends up here, and
                // reading goes on.
                Console.WriteLine("bad command (" + e.Message + "); commands: wait S, " + scene.Commands);
            }
        }
        return 0;
    }
}

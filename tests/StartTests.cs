/*
 * Runs the program's entry point with the "city" argument and scripted console commands, captures
 * what it prints, and splits that output on "spinner rotation" to check each printed state.
 */
using System;
using System.IO;
using Xunit;

// The stand-in's scene is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void Example_builds_the_scene_runs_commands_and_lists_them_for_an_unknown_one()
    {
        // The real console streams are saved so the finally block can restore them even if Main
        // throws.
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        var printed = new StringWriter();
        try
        {
            Console.SetIn(new StringReader("wait 1\nnonsense\nsize\n"));
            Console.SetOut(printed);
            Assert.Equal(0, Program.Main(new[] { "city" }));
        }
        finally
        {
            Console.SetIn(input);
            Console.SetOut(output);
        }
        // The phrase appears three times, giving four pieces: the first holds the start-up grid
        // and object count, the third the command list and scale.
        string[] states = printed.ToString().Split("spinner rotation");
        Assert.Equal(4, states.Length);
        Assert.Contains("3113\n2002\n2002\n3113\ncity objects: 16", states[0]);
        Assert.Contains("commands: wait S, regen, env", states[2]);
        Assert.Contains("scale (1.50, 1.50, 1.50)", states[2]);
    }
}

/*
 * Runs the built Example.dll as its own dotnet process, with a fresh data folder and a server
 * address that nothing listens on. It types in the level-one commands copied from the README,
 * followed by quit, and checks the printed output and the saved levelData.json.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The start, run as a player runs it: the README's commands typed into the example.</summary>
public class ExampleTests : IDisposable
{
    /// <summary>
    /// The folder name is unique to each test instance, and Dispose deletes it with everything the
    /// run saved.
    /// </summary>
    readonly string save = Path.Combine(Path.GetTempPath(), "game-example-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        if (Directory.Exists(save)) Directory.Delete(save, true);
    }

    string Play(string commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
        };
        start.Environment["GAME_DATA"] = save;
        start.Environment["GAME_SERVER"] = "http://127.0.0.1:1";      // nothing listens: no server calls leave the machine
        using var p = Process.Start(start);
        p.StandardInput.Write(commands + "\nquit\n");
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        // Standard output is read to its end before waiting, so the wait only has to see the
        // process exit; over 60 s fails the test.
        Assert.True(p.WaitForExit(60000));
        return output;
    }

    [Fact]
    public void ReadmesCommandsPlayLevelOneToItsEndAndSaveLevelTwoOpen()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "README.md"))) dir = Path.GetDirectoryName(dir);
        var readme = File.ReadAllLines(Path.Combine(dir, "README.md"));
        // The commands are the indented lines that begin two lines below the line starting "Level
        // 1 to its end", trimmed of their indent.
        var commands = readme.SkipWhile(l => !l.StartsWith("Level 1 to its end")).Skip(2)
            .TakeWhile(l => l.StartsWith("    ")).Select(l => l.Trim());

        string output = Play(string.Join("\n", commands));

        Assert.Contains("Level Complete", output);
        Assert.Contains("Trophy 3", output);
        Assert.Contains("\"unlockedLevels\":[1,2]", File.ReadAllText(Path.Combine(save, "levelData.json")));
        Assert.DoesNotContain("engine error", output);
    }
}

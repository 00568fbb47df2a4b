using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

/// <summary>
/// The keys that only Game1.Update reads, pressed through the display (xdotool) on the game
/// started as a player starts it, in a process of its own.
/// </summary>
public sealed class KeyTests : IDisposable
{
    readonly Process game = Process.Start(new ProcessStartInfo("dotnet", "Game.dll") { WorkingDirectory = AppContext.BaseDirectory });
    readonly string window;

    public KeyTests()
    {
        // A search meeting a window that is just closing finds nothing, so it is made again.
        for (int i = 0; i < 50 && string.IsNullOrEmpty(window); i++)
            window = Xdotool($"search --sync --onlyvisible --pid {game.Id}").Split('\n')[0];
        Xdotool($"windowactivate --sync {window}");
        Thread.Sleep(500);
    }

    public void Dispose()
    {
        if (!game.HasExited) game.Kill();
        game.WaitForExit();
        game.Dispose();
    }

    static byte[] Read(string command, string arguments)
    {
        using Process process = Process.Start(new ProcessStartInfo(command, arguments) { RedirectStandardOutput = true });
        using MemoryStream output = new MemoryStream();
        process.StandardOutput.BaseStream.CopyTo(output);
        process.WaitForExit();
        return output.ToArray();
    }

    static string Xdotool(string arguments) => System.Text.Encoding.ASCII.GetString(Read("xdotool", arguments)).Trim();

    /// <summary>Holds a key down long enough for several updates to see it.</summary>
    static void Press(string key, int milliseconds = 200)
    {
        Xdotool("keydown " + key);
        Thread.Sleep(milliseconds);
        Xdotool("keyup " + key);
        Thread.Sleep(500);
    }

    string Size() => string.Join(" ", Xdotool($"getwindowgeometry --shell {window}").Split('\n').Where(line => line.StartsWith("WIDTH") || line.StartsWith("HEIGHT")));

    /// <summary>Which pixels of the screen show the wall tile's colour; walls are drawn over everything.</summary>
    static bool[] Walls()
    {
        byte[] rgb = Read("import", "-window root -depth 8 rgb:-");
        return Enumerable.Range(0, rgb.Length / 3).Select(i => rgb[3 * i] == 100 && rgb[3 * i + 1] == 100 && rgb[3 * i + 2] == 110).ToArray();
    }

    [Fact]
    public void RRebuildsTheLevel()
    {
        Xdotool("mousemove 800 100");
        bool[] start = Walls();
        Assert.Contains(true, start);
        Press("w", 1000);
        Assert.False(start.SequenceEqual(Walls()));
        Press("r");
        Assert.True(start.SequenceEqual(Walls()));
    }

    [Fact]
    public void OGivesAnOrdinaryWindowAndPFullScreenAgain()
    {
        Assert.Equal("WIDTH=1600 HEIGHT=900", Size());
        Press("o");
        Assert.Equal("WIDTH=800 HEIGHT=700", Size());
        Press("p");
        Assert.Equal("WIDTH=1600 HEIGHT=900", Size());
    }

    [Fact]
    public void EscapeEndsTheGame()
    {
        Press("Escape");
        Assert.True(game.WaitForExit(5000));
        Assert.Equal(0, game.ExitCode);
    }
}

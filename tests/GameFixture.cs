using System;
using System.Linq;
using Final_Saber;
using Microsoft.Xna.Framework;
using Xunit;

// One game, on one thread: its GL context and OpenAL can be set up only once in a process.
[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

/// <summary>The real Game1, with its protected Initialize and Update reachable from the tests.</summary>
public class TestGame : Game1
{
    /// <summary>What R does: the level is cleared and built again, then updated once.</summary>
    public void Restart()
    {
        trooperList.Clear();
        droidList.Clear();
        terrain.Clear();
        trooperManager.Clear();
        droidManager.Clear();
        Initialize();
        Step();
    }

    /// <summary>One Game1.Update, with the display's own keyboard and mouse.</summary>
    public void Step() => Update(new GameTime());

    /// <summary>Fires a bolt as its shooter does and lets it fly until it is done, for at most 30 updates.</summary>
    public Shot Fire(WhoIsShooting who, float x, float y, float rotation, bool standing)
    {
        Shot bolt = new Shot(this, who, x, y, rotation, standing, false);
        bolt.PlacetoGo(rotation, 0, 0);
        for (int i = 0; i < 30 && !bolt.done; i++)
            bolt.Update(new GameTime());
        return bolt;
    }
}

/// <summary>Starts the game as Program does, on the display, and runs its first frame.</summary>
public class GameFixture : IDisposable
{
    public readonly TestGame Game = new TestGame();
    /// <summary>Where the troopers stood after the first frame, before any restart.</summary>
    public readonly Vector2[] FirstStart;

    public GameFixture()
    {
        Game.RunOneFrame();
        FirstStart = Game.trooperList.Select(t => new Vector2(t.trooperLocation[0], t.trooperLocation[1])).ToArray();
    }

    public void Dispose() => Game.Dispose();
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture> { }

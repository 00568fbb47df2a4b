/*
 * Checks how droids choose, keep and give up a trooper target on the shared fixture game, each
 * test starting from Restart. The droid manager bans a droid's target once it has been held past
 * 300 updates, and lifts the ban 150 updates later, or at once when only one trooper is alive. A
 * droid hunts only troopers within 4000 px, falls back to trooper 0, and stops to fire once close.
 * The manager is updated before the droid, as Game1.Update does, because the manager sets and
 * lifts bans that the droid then reads.
 */
using System.Linq;
using Final_Saber;
using Microsoft.Xna.Framework;
using Xunit;

[Collection("Game")]
public class DroidTests
{
    static readonly GameTime frame = new GameTime();
    readonly TestGame game;
    public DroidTests(GameFixture fixture) => game = fixture.Game;

    /// <summary>
    /// Lets the first droid's target count as held in range for over 300 updates, then runs the
    /// manager and the droid once, in Game1.Update's order.
    /// </summary>
    int BanTheFirstDroidsTarget()
    {
        game.Restart();
        Droid droid = game.droidList[0];
        int target = droid.trooperTarget;
        // One past the 300 limit, so the manager's next update bans this target and the droid's
        // update then picks another.
        droid.targetedFor = 301;
        game.droidManager[0].Update(frame);
        droid.Update(frame);
        Assert.Equal(new[] { target }, droid.bannedFrom);
        return target;
    }

    [Fact]
    public void ABannedTrooperIsNotChosenUntilTheBanIsLiftedAfter150Updates()
    {
        int banned = BanTheFirstDroidsTarget();
        Droid droid = game.droidList[0];
        // The ban holds through these 150 manager updates; the 151st, after the loop, lifts it and
        // clears beenSince as well.
        for (int i = 0; i < 150; i++)
        {
            Assert.NotEqual(banned, droid.trooperTarget);
            game.droidManager[0].Update(frame);
            droid.Update(frame);
        }
        Assert.Contains(banned, droid.bannedFrom);
        game.droidManager[0].Update(frame);
        Assert.Empty(droid.bannedFrom);
        Assert.Empty(droid.beenSince);
    }

    [Fact]
    public void ABanIsLiftedAtOnceWhenOnlyOneTrooperIsAlive()
    {
        int banned = BanTheFirstDroidsTarget();
        // The index filter treats trooperTarget as an index into trooperList; every trooper but
        // the banned one dies.
        foreach (Trooper trooper in game.trooperList.Where((trooper, i) => i != banned))
            trooper.alive = false;
        game.droidManager[0].Update(frame);
        Assert.Empty(game.droidList[0].bannedFrom);
        game.droidList[0].Update(frame);
        Assert.Equal(banned, game.droidList[0].trooperTarget);
    }

    [Fact]
    public void ABanOnTheFallbackTrooper0IsAddedOnceAndLifted()
    {
        game.Restart();
        Droid droid = game.droidList[0];
        // 4500 px above the player's (800, 450) start, far enough from the troopers that the droid
        // falls back to trooper 0.
        droid.droidLocation = new float[] { 800, 450 - 4500 };
        droid.Update(frame);
        Assert.Equal(0, droid.trooperTarget);
        droid.targetedFor = 301;
        // 152 rounds: one to ban trooper 0, 150 with it banned, and one more to lift the ban.
        for (int i = 0; i < 152; i++)
        {
            game.droidManager[0].Update(frame);
            droid.Update(frame);
        }
        Assert.Empty(droid.bannedFrom);
    }

    [Fact]
    public void ADroidWalksToTheNearestLiveTrooperStopsWithin400AndFires()
    {
        game.Restart();
        Droid droid = game.droidList[0];
        Vector2 start = new Vector2(droid.droidLocation[0], droid.droidLocation[1]);
        // A dead trooper at 1000 px is passed over for a live one at 1500 px; one Step moves the
        // droid 2 px towards it.
        game.trooperList[5].trooperLocation = new float[] { start.X, start.Y + 1000 };
        game.trooperList[5].alive = false;
        game.trooperList[6].trooperLocation = new float[] { start.X, start.Y + 1500 };
        game.Step();
        Assert.Equal(6, droid.trooperTarget);
        Assert.Equal(start.Y + 2, droid.droidLocation[1], 1);

        Trooper target = game.trooperList[6];
        // 250 px is inside the 400 px stop distance; the copy keeps the starting point for the
        // final comparison.
        droid.droidLocation = new float[] { target.trooperLocation[0], target.trooperLocation[1] - 250 };
        float[] stop = (float[])droid.droidLocation.Clone();
        bool fired = false;
        for (int i = 0; i < 30 && !fired; i++)
        {
            game.Step();
            fired = droid.listofShots.Count > 0;
        }
        Assert.True(fired);
        Assert.Equal(stop, droid.droidLocation);
    }

    [Fact]
    public void TroopersBeyond4000PxAreNotHuntedAndTrooper0IsTheFallback()
    {
        game.Restart();
        Droid droid = game.droidList[0];
        droid.droidLocation = new float[] { 800, 450 - 4500 };
        // 4050 px away, just past the 4000 px limit, so trooper 0 stays the target; 100 px closer
        // (3950 px) makes trooper 7 the target.
        game.trooperList[7].trooperLocation = new float[] { 800, 450 - 4500 + 4050 };
        droid.Update(frame);
        Assert.Equal(0, droid.trooperTarget);
        game.trooperList[7].trooperLocation[1] -= 100;
        droid.Update(frame);
        Assert.Equal(7, droid.trooperTarget);
    }
}

/*
 * Checks the TrooperManager's cover assignments for the squad, trooperList[1] onward. totalCover
 * lists the wallRectangles indexes usable as cover, coverAvailable runs parallel to it, and
 * coverWall and troopersAssignment are kept per trooper index. Tests move troopers or droids by
 * hand and then update the manager once, or run whole Steps when movement and firing matter.
 */
using System.Linq;
using Final_Saber;
using Microsoft.Xna.Framework;
using Xunit;

[Collection("Game")]
public class TrooperTests
{
    static readonly GameTime frame = new GameTime();
    readonly TestGame game;
    public TrooperTests(GameFixture fixture) => game = fixture.Game;

    /// <summary>A new level with squad trooper 1 put beside the first cover tile, given cover by the manager.</summary>
    int CoverTrooperOne()
    {
        game.Restart();
        // Puts trooper 1 100 px below the first cover tile, close enough for the manager to hand
        // it cover.
        Rectangle cover = game.terrain[0].wallRectangles[game.trooperManager[0].totalCover[0]];
        game.trooperList[1].trooperLocation[0] = cover.X;
        game.trooperList[1].trooperLocation[1] = cover.Bottom + 100;
        game.trooperManager[0].Update(frame);
        Assert.Equal(TrooperAssignment.cover, game.trooperManager[0].troopersAssignment[1]);
        return game.trooperManager[0].coverWall[1];
    }

    [Fact]
    public void TroopersHoldCoverUntil900UpdatesOnceADroidHasBeenFound()
    {
        int cover = CoverTrooperOne();
        // With no droid found yet, 150 covered updates already send it to other cover.
        game.trooperList[1].timeCovered = 150;
        game.trooperManager[0].Update(frame);
        Assert.NotEqual(cover, game.trooperManager[0].coverWall[1]);

        cover = CoverTrooperOne();
        // The manager must see trooper 2's find of droid 0 before the timer is raised; after that,
        // 150 keeps the cover and 900 gives it up.
        game.trooperList[2].droidTarget = 0;
        game.trooperManager[0].Update(frame);
        game.trooperList[1].timeCovered = 150;
        game.trooperManager[0].Update(frame);
        Assert.Equal(cover, game.trooperManager[0].coverWall[1]);
        game.trooperList[1].timeCovered = 900;
        game.trooperManager[0].Update(frame);
        Assert.NotEqual(cover, game.trooperManager[0].coverWall[1]);
    }

    [Fact]
    public void ASquadTrooperRunsToCoverFiresAtADroidInRangeAndFreesItsCoverWhenDead()
    {
        int cover = CoverTrooperOne();
        Trooper trooper = game.trooperList[1];
        Rectangle wall = game.terrain[0].wallRectangles[cover];
        Vector2 coverPoint = new Vector2(wall.Center.X, wall.Bottom);
        // Up to 200 Steps for trooper 1 to come within 50 px of the cover tile's bottom centre.
        for (int i = 0; i < 200 && Vector2.Distance(Location(trooper), coverPoint) >= 50; i++)
            game.Step();
        Assert.InRange(Vector2.Distance(Location(trooper), coverPoint), 0, 50);

        // 1000 px straight above the cover, close enough for the covered trooper to target and
        // fire at.
        game.droidList[0].droidLocation = new float[] { coverPoint.X, coverPoint.Y - 1000 };
        for (int i = 0; i < 100 && trooper.listofShots.Count == 0; i++)
            game.Step();
        Assert.Equal(0, trooper.droidTarget);
        Assert.NotEmpty(trooper.listofShots);

        cover = game.trooperManager[0].coverWall[1];
        trooper.alive = false;
        game.Step();
        Assert.Equal(TrooperAssignment.still, game.trooperManager[0].troopersAssignment[1]);
        // coverWall holds a wall index, so IndexOf maps it back to its slot in totalCover and
        // coverAvailable.
        Assert.True(game.trooperManager[0].coverAvailable[game.trooperManager[0].totalCover.IndexOf(cover)]);
    }

    [Fact]
    public void TroopersBeyond750PxOfCoverSearchAndTwoTroopersNeverShareCover()
    {
        game.Restart();
        TrooperManager manager = game.trooperManager[0];
        // After Restart no squad trooper is within 750 px of cover, so each one searches.
        Assert.All(manager.troopersAssignment.Skip(1), assignment => Assert.Equal(TrooperAssignment.search, assignment));

        Rectangle cover = game.terrain[0].wallRectangles[manager.totalCover[0]];
        foreach (Trooper trooper in game.trooperList.Skip(1).Take(2))
            trooper.trooperLocation = new float[] { cover.X, cover.Bottom + 100 };
        manager.Update(frame);
        Assert.Equal(TrooperAssignment.cover, manager.troopersAssignment[1]);
        Assert.Equal(TrooperAssignment.cover, manager.troopersAssignment[2]);
        Assert.NotEqual(manager.coverWall[1], manager.coverWall[2]);
        Assert.Equal(2, manager.coverAvailable.Count(free => !free));
    }

    static Vector2 Location(Trooper trooper) => new Vector2(trooper.trooperLocation[0], trooper.trooperLocation[1]);
}

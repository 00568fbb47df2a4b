/*
 * Fires single bolts by hand to check which wall tiles stop them and how much a squad bolt takes
 * from a droid.
 */
using System.Linq;
using Final_Saber;
using Microsoft.Xna.Framework;
using Xunit;

[Collection("Game")]
public class ShotTests
{
    static readonly GameTime frame = new GameTime();
    readonly TestGame game;
    public ShotTests(GameFixture fixture) => game = fixture.Game;

    [Theory]
    [InlineData(WallType.solid, true, true)]
    [InlineData(WallType.cover, false, true)]
    [InlineData(WallType.cover, true, false)]
    public void WallsStopEveryBoltAndCoverOnlyThoseOfShootersNotStanding(WallType type, bool standing, bool stopped)
    {
        game.Restart();
        Terrain terrain = game.terrain[0];
        // The first tile of the type with open ground 60 px below its bottom centre, so the bolt,
        // starting 140 px below, flies clear until it meets this tile.
        Rectangle tile = terrain.wallRectangles.Where((wall, i) => terrain.wallTypes[i] == type)
            .First(wall => !terrain.wallRectangles.Any(other => other.Contains(wall.Center.X, wall.Bottom + 60)));
        Shot bolt = new Shot(game, WhoIsShooting.cloneTrooper, tile.Center.X, tile.Bottom + 140, MathHelper.PiOver2, standing, false);
        bolt.PlacetoGo(MathHelper.PiOver2, 0, 0);
        // The bolt moves up the screen; stop once it is done or 20 px past the tile's top.
        while (!bolt.done && bolt.shotLocation[1] > tile.Top - 20)
            bolt.Update(frame);
        Assert.Equal(stopped, bolt.done);
    }

    [Fact]
    public void ASquadBoltTakes02FromADroid()
    {
        game.Restart();
        Droid droid = game.droidList[0];
        droid.droidLocation = new float[] { 800, 150 };
        droid.Update(frame);
        // Straight up 300 px from the player's spot onto the droid: 15 - 0.2 = 14.8.
        game.Fire(WhoIsShooting.cloneTrooper, 800, 450, MathHelper.PiOver2, true);
        Assert.Equal(15 - 0.2f, droid.health, 3);
    }
}

/*
 * Checks the level built by the fixture's first frame: a 1600 × 900 full screen, one terrain with
 * solid and cover walls, 18 troopers with one under the player's control, 8 droids, and one
 * manager of each kind.
 */
using System.Linq;
using Final_Saber;
using Microsoft.Xna.Framework;
using Xunit;

[Collection("Game")]
public class StartTests
{
    readonly GameFixture fixture;
    public StartTests(GameFixture fixture) => this.fixture = fixture;

    [Fact]
    public void StartBuildsTheLevelInAFullScreenWindow()
    {
        TestGame game = fixture.Game;
        Assert.Equal(1600, game.Window.ClientBounds.Width);
        Assert.Equal(900, game.Window.ClientBounds.Height);
        Assert.True(game.GraphicsDevice.PresentationParameters.IsFullScreen);
        Assert.Single(game.terrain);
        Assert.Contains(WallType.solid, game.terrain[0].wallTypes);
        Assert.Contains(WallType.cover, game.terrain[0].wallTypes);
        Assert.Equal(18, game.trooperList.Count);
        Assert.Single(game.trooperList, t => t.playerControlled);
        Assert.Equal(8, game.droidList.Count);
        Assert.Single(game.trooperManager);
        Assert.Single(game.droidManager);
    }

    [Fact]
    public void PlayerStartsAmongItsSquadOnTheFirstStart()
    {
        // Captured before any test's Restart, so the order in which tests run cannot change it; at
        // least one squad member must be within 300 px.
        Vector2[] start = fixture.FirstStart;
        Assert.Equal(new Vector2(800, 450), start[0]);
        Assert.InRange(start.Skip(1).Min(trooper => Vector2.Distance(trooper, start[0])), 0, 300);
    }
}

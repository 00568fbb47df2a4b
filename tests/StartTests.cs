using System.Linq;
using Final_Saber;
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
}

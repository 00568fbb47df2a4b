/*
 * Drives the player, trooperList[0], by writing keyboardState and mouseState straight into the
 * game and updating only the terrain and the player, so the display's input is read only where a
 * test calls Step. Keys turn into playerMovement, which scrolls the world, and the tests check how
 * walls, firing, crouching and the player's death act on it.
 */
using System.Linq;
using Final_Saber;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("Game")]
public class PlayerTests
{
    static readonly GameTime frame = new GameTime();
    readonly TestGame game;
    public PlayerTests(GameFixture fixture) => game = fixture.Game;

    /// <summary>Sets the input as Game1.Update reads it: the mouse straight above the player, at (800, 100).</summary>
    void Input(bool leftButton, params Keys[] keys)
    {
        game.keyboardState = new KeyboardState(keys);
        game.mouseState = new MouseState(800, 100, 0, leftButton ? ButtonState.Pressed : ButtonState.Released,
            ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
    }

    /// <summary>Updates the terrain and then the player, in Game1.Update's order.</summary>
    void Tick(int updates)
    {
        // Terrain goes first, so on each tick it moves the walls by the playerMovement the player
        // set on the tick before.
        for (int i = 0; i < updates; i++)
        {
            game.terrain[0].Update(frame);
            game.trooperList[0].Update(frame);
        }
    }

    /// <summary>
    /// Movement runs opposite to the key: W, up the screen, gives +2 in Y.
    /// </summary>
    [Theory]
    [InlineData(Keys.W, 0, 2)]
    [InlineData(Keys.S, 0, -2)]
    [InlineData(Keys.A, 2, 0)]
    [InlineData(Keys.D, -2, 0)]
    public void MovementKeysScrollTheWorldAroundThePlayer(Keys key, float x, float y)
    {
        game.Restart();
        Rectangle wall = game.terrain[0].wallRectangles[0];
        Input(false, key);
        Tick(1);
        Assert.Equal(x, game.playerMovement[0], 3);
        Assert.Equal(y, game.playerMovement[1], 3);
        // Left Shift doubles the step, here to 4.
        Input(false, key, Keys.LeftShift);
        Tick(1);
        Assert.Equal(2 * x, game.playerMovement[0], 3);
        Assert.Equal(2 * y, game.playerMovement[1], 3);
        // The walls lag one tick: 0 + 2 + 4 = 6 = 3 × 2 after three ticks, within 1 px because
        // rectangles are whole pixels.
        Tick(1);
        Assert.InRange(game.terrain[0].wallRectangles[0].X - wall.X, 3 * x - 1, 3 * x + 1);
        Assert.InRange(game.terrain[0].wallRectangles[0].Y - wall.Y, 3 * y - 1, 3 * y + 1);
    }

    [Fact]
    public void AWallStopsThePlayer()
    {
        game.Restart();
        Input(false, Keys.S);
        // 200 updates of S are enough to reach a wall, where the movement drops to 0.
        Tick(200);
        Assert.Equal(0, game.playerMovement[1]);
        Assert.Contains(game.terrain[0].wallRectangles, wall => wall.Intersects(game.trooperList[0].trooperRectangle));
    }

    [Fact]
    public void TheLeftButtonFiresEvery20UpdatesAndAPlayerBoltTakes06FromADroid()
    {
        game.Restart();
        Droid droid = game.droidList[0];
        // 300 px above the player at (800, 450), on the line to the mouse at (800, 100).
        droid.droidLocation = new float[] { 800, 150 };
        droid.Update(frame);
        Input(true);
        // 40 updates give two bolts at 0.6 each: 15 - 1.2 = 13.8.
        Tick(40);
        Assert.Equal(15 - 2 * 0.6f, droid.health, 3);

        // Below 0.6, so the one bolt fired in the next 20 updates kills it.
        droid.health = 0.5f;
        Tick(20);
        Assert.False(droid.alive);
        droid.Update(frame);
        Assert.Equal(29, droid.totalFrames);
    }

    [Fact]
    public void LeftControlCrouchesAndADroidBoltFiredAtTheOtherStancePasses()
    {
        game.Restart();
        Trooper player = game.trooperList[0];
        // Holding the left button while crouching fires nothing, as the empty shot list confirms.
        Input(true, Keys.LeftControl);
        Tick(1);
        Assert.False(player.standing);
        Assert.Equal("TrooperStatureChangeAtlas", player.trooperImage.Name);
        Tick(20);
        Assert.Equal("TrooperCrouchAtlas", player.trooperImage.Name);
        Assert.Empty(player.listofShots);

        // Droid bolts fly down from (800, 150) onto the crouched player: one fired standing passes
        // over it and one fired crouching kills it, so the standing one must go first.
        foreach (bool standing in new[] { true, false })
        {
            game.Fire(WhoIsShooting.spiderDroid, 800, 150, -MathHelper.PiOver2, standing);
            Assert.Equal(standing, player.alive);
        }
    }

    [Fact]
    public void LettingGoOfLeftControlStandsThePlayerUp()
    {
        game.Restart();
        Trooper player = game.trooperList[0];
        Input(false, Keys.LeftControl);
        Tick(20);
        Input(false);
        Tick(20);
        Assert.True(player.standing);
        Assert.Equal("TrooperStandAtlas", player.trooperImage.Name);
    }

    [Fact]
    public void AKilledPlayerStopsTheScrollAndHandsControlToALiveTrooper()
    {
        game.Restart();
        Trooper player = game.trooperList[0];
        player.alive = false;
        player.currentFrame = 0;
        game.playerMovement[0] = 3;
        game.Step();
        Assert.Equal(new float[] { 0, 0 }, game.playerMovement);
        // Wait for control to leave the dead player, then one more Step for the handover to land
        // on a live trooper at the screen's centre (800, 450).
        for (int i = 0; i < 100 && player.playerControlled; i++)
            game.Step();
        game.Step();
        Trooper successor = Assert.Single(game.trooperList, trooper => trooper.playerControlled);
        Assert.True(successor.alive);
        Assert.Equal(new float[] { 800, 450 }, successor.trooperLocation);
    }
}

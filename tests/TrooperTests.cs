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
        Rectangle cover = game.terrain[0].wallRectangles[game.trooperManager[0].totalCover[0]];
        game.trooperList[1].trooperLocation[0] = cover.X;
        game.trooperList[1].trooperLocation[1] = cover.Bottom + 100;
        game.trooperManager[0].Update(frame);
        Assert.Equal(TrooperAssignment.cover, game.trooperManager[0].troopersAssignment[1]);
        return game.trooperManager[0].whichOne[1];
    }

    [Fact]
    public void TroopersHoldCoverUntil900UpdatesOnceADroidHasBeenFound()
    {
        int cover = CoverTrooperOne();
        game.trooperList[1].timeCovered = 150;
        game.trooperManager[0].Update(frame);
        Assert.NotEqual(cover, game.trooperManager[0].whichOne[1]);

        cover = CoverTrooperOne();
        game.trooperList[2].droidTarget = 0;
        game.trooperManager[0].Update(frame);
        game.trooperList[1].timeCovered = 150;
        game.trooperManager[0].Update(frame);
        Assert.Equal(cover, game.trooperManager[0].whichOne[1]);
        game.trooperList[1].timeCovered = 900;
        game.trooperManager[0].Update(frame);
        Assert.NotEqual(cover, game.trooperManager[0].whichOne[1]);
    }
}

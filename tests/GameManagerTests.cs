using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time, each on a freshly loaded level.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameManagerTests
{
    [Fact]
    public void LevelStartCountsTheLevelAndShowsEmptyLabels()
    {
        Level.Load();
        Level.Play(1f);
        GameManager game = GameManager.I;
        Assert.Equal(3, game.totalCoinObjectsInLevel);
        Assert.Equal(1, game.totalEnergyObjects);
        Assert.Equal(2, game.totalRingObjectsInLevel);
        Assert.Equal("0 / 3", MenuHandlerGameplay.Instance.coinsNumberLabel.text);
        Assert.Equal("0 / 2", MenuHandlerGameplay.Instance.ringsNumberLabel.text);
        Assert.Null(game.playerObject);

        Level.Play(0.1f);
        Assert.Equal(GameObject.Find("Car"), game.playerObject);
    }
}

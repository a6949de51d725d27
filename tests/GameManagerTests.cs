using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time, each on a freshly loaded level.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameManagerTests
{
    // Loads the level and plays past the second in which GameManager finds the player.
    public static GameManager StartLevel()
    {
        Level.Load();
        Level.Play(1.1f);
        return GameManager.I;
    }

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

    [Fact]
    public void OnlyABetterStarResultIsSavedForTheLevel()
    {
        PlayerPrefs.SetInt("Level1_currentLevelStars", 0);
        WinWithHealth(50);
        Assert.Equal(2, PlayerPrefs.GetInt("Level1_currentLevelStars"));
        WinWithHealth(20);
        Assert.Equal(2, PlayerPrefs.GetInt("Level1_currentLevelStars"));
    }

    [Theory]
    [InlineData("Win", true)]
    [InlineData("Fail", true)]
    [InlineData("Win", false)]
    public void ADueInterstitialIsShownASecondAfterTheLevelEnds(string status, bool due)
    {
        GameManager game = StartLevel();
        AdManager.I.interstitialOnWin = AdManager.I.interstitialOnFailed = due;
        var log = new StringWriter();
        Console.SetOut(log);
        game.EndGame(status);
        Level.Play(0.9f);
        Assert.DoesNotContain("interstitial", log.ToString());
        Level.Play(0.1f);
        Assert.Equal(due, log.ToString().Contains("interstitial"));
    }

    static GameManager WinWithHealth(float health)
    {
        GameManager game = StartLevel();
        game.playerObject.GetComponent<PlayerHealth>().currentHealth = health;
        game.EndGame("Win");
        return game;
    }
}

/*
 * Drives GameManager through the scene that Level builds. Each test loads the level, plays frames,
 * calls GameManager's pickup and end methods directly, and reads the menus, labels and
 * PlayerPrefs. StartLevel and WinWithHealth are the usual starting points, and ParkingSpotTests
 * and TrafficTests reuse StartLevel. PlayerPrefs survive Level.Load, so a test that depends on a
 * saved value either resets the key first or compares with what it read before acting.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: tests run one at a time, each on a freshly loaded level.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameManagerTests
{
    static MenuHandlerGameplay Menus => MenuHandlerGameplay.Instance;

    // Loads the level and plays past the second in which GameManager finds the player.
    public static GameManager StartLevel()
    {
        Level.Load();
        // Eleven frames: the first test below shows playerObject is still null after ten and set
        // after the eleventh.
        Level.Play(1.1f);
        return GameManager.I;
    }

    [Fact]
    public void LevelStartCountsTheLevelAndShowsEmptyLabels()
    {
        Level.Load();
        Level.Play(1f);
        GameManager game = GameManager.I;
        // The labels read "taken / total", starting from these counts: 3 coins, 1 energy object
        // and 2 rings.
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
    public void LevelStartHidesAnOffGoalsPanelAndReadsTheStarThresholds()
    {
        Level.Load();
        // No frame has run yet, so GameManager's start sees the changed flag and hides the rings
        // panel, the label's parent.
        GameManager.I.passRingsForWin = false;
        Level.Play(0.2f);
        GameManager game = GameManager.I;
        Assert.True(Menus.coinsNumberLabel.transform.parent.gameObject.activeSelf);
        Assert.False(Menus.ringsNumberLabel.transform.parent.gameObject.activeSelf);
        // The comma lists in PlayerPrefs map in order to the one-, two- and three-star fields.
        Assert.Equal(new[] { 90, 60, 30 }, new[] { game.oneStarTime, game.twoStarsTime, game.threeStarsTime });
        Assert.Equal(new[] { 100, 200, 300 }, new[] { game.oneStarScore, game.twoStarsScore, game.threeStarsScore });
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CoinPickupShowsTakenOfTotalAndTheLastWinsUnlessDisabled(bool disableWin)
    {
        GameManager game = StartLevel();
        game.disableWinForCoins = disableWin;
        game.DeductCoins();
        game.DeductCoins();
        Assert.Equal("2 / 3", Menus.coinsNumberLabel.text);
        Assert.False(Menus.gamewinCanvas.activeSelf);
        game.DeductCoins();
        // The third coin is the last of three, so the win menu opens only when disableWinForCoins
        // is off.
        Assert.Equal(!disableWin, Menus.gamewinCanvas.activeSelf);
        game.DeductCoins();
        // A fourth pickup on three coins still leaves 0, not −1.
        Assert.Equal(0, game.totalCoinObjects);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void RingPassShowsPassedOfTotalAndTheLastWinsUnlessDisabled(bool disableWin)
    {
        GameManager game = StartLevel();
        game.disableWinForRings = disableWin;
        game.DeductRings();
        Assert.Equal("1 / 2", Menus.ringsNumberLabel.text);
        Assert.False(Menus.gamewinCanvas.activeSelf);
        game.DeductRings();
        Assert.Equal(!disableWin, Menus.gamewinCanvas.activeSelf);
        game.DeductRings();
        Assert.Equal(0, game.totalRingObjects);
    }

    [Fact]
    public void TheWinMenuShowsTheScore()
    {
        GameManager game = StartLevel();
        game.AddScore(10);
        game.AddScore(5);
        game.EndGame("Win");
        // 10 + 5 gives 15. GetComponentInChildren reaches the Text on the "Total" child only
        // because EndGame has made the win canvas active.
        Assert.Equal("15", Menus.gamewinCanvas.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void WinFreezesTheLevelAndRewardsOnlyTheFirstWin()
    {
        // Resetting passOnce makes this the first win, and coins and unlocked are read first
        // because earlier tests may already have raised them.
        PlayerPrefs.SetInt("passOnce_Level1", 0);
        int coins = PlayerPrefs.GetInt("PlayerCoins");
        int unlocked = PlayerPrefs.GetInt("unlockedLevelCount");
        GameManager game = WinWithHealth(100);
        Assert.False(game.playerObject.GetComponent<RCCCarControllerV2>().enabled);
        Assert.False(Menus.gameplayCanvas.activeSelf);
        Assert.True(Menus.gamewinCanvas.activeSelf);
        AssertFrozen();
        // The first win adds 3 player coins and unlocks one more level.
        Assert.Equal(coins + 3, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(unlocked + 1, PlayerPrefs.GetInt("unlockedLevelCount"));

        // A second win on a fresh Load adds nothing, so the first-win mark outlives the scene.
        WinWithHealth(100);
        Assert.Equal(coins + 3, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(unlocked + 1, PlayerPrefs.GetInt("unlockedLevelCount"));
    }

    [Theory]
    [InlineData(68, 3)]
    [InlineData(67, 2)]
    [InlineData(34, 1)]
    public void StarsComeFromTheHealthLeft(float health, int stars)
    {
        Assert.Equal(stars, WinWithHealth(health).newStarsForThisLevel);
    }

    [Fact]
    public void FailShowsTheGameOverMenuAndFreezesTheLevel()
    {
        StartLevel().EndGame("Fail");
        Assert.False(Menus.gameplayCanvas.activeSelf);
        Assert.True(Menus.gameoverCanvas.activeSelf);
        AssertFrozen();
    }

    [Fact]
    public void OnlyABetterStarResultIsSavedForTheLevel()
    {
        PlayerPrefs.SetInt("Level1_currentLevelStars", 0);
        WinWithHealth(50);
        // 50 health earns 2 stars, which are saved. The later 20-health win earns fewer and leaves
        // the 2 in place.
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
        // Set after the level starts and before EndGame, so the value that counts is the one in
        // force when the level ends.
        AdManager.I.interstitialOnWin = AdManager.I.interstitialOnFailed = due;
        var log = new StringWriter();
        // The stub's Debug.Log writes to Console, so the ad's log line lands in this writer.
        Console.SetOut(log);
        game.EndGame(status);
        Level.Play(0.9f);
        Assert.DoesNotContain("interstitial", log.ToString());
        // Nothing appears in nine frames of 0.1 s after the end, and the tenth brings the ad when
        // one is due.
        Level.Play(0.1f);
        Assert.Equal(due, log.ToString().Contains("interstitial"));
    }

    static GameManager WinWithHealth(float health)
    {
        GameManager game = StartLevel();
        // Set after StartLevel so that EndGame reads this health for the stars.
        game.playerObject.GetComponent<PlayerHealth>().currentHealth = health;
        game.EndGame("Win");
        return game;
    }

    // Every sound is off but the Soundtracks one, and every body is kinematic.
    static void AssertFrozen()
    {
        // The end sound is off, the music that carries Soundtracks stays on, and the car's body is
        // kinematic.
        Assert.False(GameObject.Find("End Sound").GetComponent<AudioSource>().enabled);
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().enabled);
        Assert.True(GameObject.Find("Car").GetComponent<Rigidbody>().isKinematic);
    }
}

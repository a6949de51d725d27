/*
 * Checks the traffic light and its stop line. CrossStopLine sends OnTriggerEnter with the chassis
 * collider to the stop line's behaviours, and the outcome shows in the car's PlayerHealth, the
 * Points label and the menus. The lamp test reads which lamp is off and the stop line's tag after
 * set spans of play.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrafficTests
{
    static PlayerHealth Health => GameObject.Find("Car").GetComponent<PlayerHealth>();

    // The chassis crosses the stop line, as the physics would report it.
    static void CrossStopLine()
    {
        Collider chassis = GameObject.FindGameObjectWithTag("Chasis").GetComponent<BoxCollider>();
        GameObject.Find("Stop Line").SendMessage("OnTriggerEnter", chassis);
    }

    [Fact]
    public void RunningTheRedLightCostsHealthAndFailsAtZero()
    {
        GameManager game = GameManagerTests.StartLevel();
        // After 1.1 s the first lamp, red, still holds its 3 s pause, so crossing costs
        // damagePerHit: 100 − 40 = 60.
        CrossStopLine();
        Assert.Equal("Passed through red", GameObject.Find("Points").GetComponent<Text>().text);
        Assert.Equal(60, Health.currentHealth);
        Assert.False(MenuHandlerGameplay.Instance.gameoverCanvas.activeSelf);

        // Health equal to one hit drops to zero on the next crossing and ends the game as failed.
        Health.currentHealth = 40;
        CrossStopLine();
        Assert.False(game.inGame);
        Assert.True(MenuHandlerGameplay.Instance.gameoverCanvas.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void NoPenaltyOnGoOrInACrossroad(bool inCrossroad)
    {
        GameManagerTests.StartLevel();
        if (inCrossroad)
            GameObject.Find("Car").GetComponent<PlayerHandler>().inCrossroad = true;
        else
            Level.Play(2.5f);
        CrossStopLine();
        Assert.Equal(100, Health.currentHealth);
    }

    [Fact]
    public void TrafficLightCyclesItsLampsWithTheirPausesAndRetagsTheStopLine()
    {
        Level.Load();
        // At 3.0 s red is still current. The change shows at 3.1 s, yellow still holds at 4.0 s,
        // green comes at 4.1 s and red returns at 7.1 s.
        Level.Play(3f);
        AssertLamp("Red", "SemaphoreColliderSTOP");
        Level.Play(0.1f);
        AssertLamp("Yellow", "SemaphoreColliderGO");
        Level.Play(0.9f);
        AssertLamp("Yellow", "SemaphoreColliderGO");
        Level.Play(0.1f);
        AssertLamp("Green", "SemaphoreColliderGO");
        Level.Play(3f);
        AssertLamp("Red", "SemaphoreColliderSTOP");
    }

    // Only the current lamp is inactive.
    static void AssertLamp(string lamp, string stopLineTag)
    {
        TrafficLight light = Object.FindObjectOfType<TrafficLight>();
        Assert.Equal(stopLineTag, light.stopCollider.tag);
        foreach (GameObject l in light.lights)
            Assert.Equal(l.name != lamp, l.activeSelf);
    }
}

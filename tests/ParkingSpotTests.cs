using UnityEngine;
using Xunit;

public class ParkingSpotTests
{
    static GameObject Spot => GameObject.Find("Parking Spot");
    static ParkingSpot Parking => Spot.GetComponent<ParkingSpot>();
    static Collider Chassis => GameObject.FindGameObjectWithTag("Chasis").GetComponent<BoxCollider>();
    static bool Won => MenuHandlerGameplay.Instance.gamewinCanvas.activeSelf;

    // Drives the car to z and into the spot's trigger.
    static void Park(float z)
    {
        // The chassis is a child at local zero, so moving the car moves the chassis bounds with
        // it.
        GameObject.Find("Car").transform.position = new Vector3(0, 0, z);
        Spot.SendMessage("OnTriggerEnter", Chassis);
    }

    // Plays frames with the chassis staying in the trigger, as the physics would report it.
    static void Stay(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds * 10); i++)
        {
            Spot.SendMessage("OnTriggerStay", Chassis);
            Level.Play(0.1f);
        }
    }

    [Fact]
    public void ParkingWinsAfterTheCountdownWhileWhollyInside()
    {
        GameManager game = GameManagerTests.StartLevel();
        game.DeductRings();
        game.DeductRings();
        Park(50);
        // After 1.5 s inside, the timer shows with no win yet, and one more second brings the win.
        Stay(1.5f);
        Assert.True(Parking.timerText.gameObject.activeSelf);
        Assert.False(Won);
        Stay(1f);
        Assert.True(Won);
    }

    [Fact]
    public void PartlyOutsideResetsTheTimerAndLeavingHidesIt()
    {
        GameManager game = GameManagerTests.StartLevel();
        game.DeductRings();
        game.DeductRings();
        Park(50);
        Stay(1f);
        // At z 48 the chassis reaches z 46, past the spot's edge at 47. A second there leaves the
        // timer back at 3 and hidden.
        Park(48);
        Stay(1f);
        Assert.Equal(3f, Parking.timer);
        Assert.False(Parking.timerText.gameObject.activeSelf);

        Park(50);
        Stay(0.1f);
        Assert.True(Parking.timerText.gameObject.activeSelf);
        Spot.SendMessage("OnTriggerExit", Chassis);
        Assert.False(Parking.timerText.gameObject.activeSelf);
        // After the exit, 2.5 s of frames with no stay messages bring no win.
        Level.Play(2.5f);
        Assert.False(Won);
    }

    [Theory]
    [InlineData(false, "Pass all rings...")]
    [InlineData(true, "Collect all coins...")]
    public void TheCountdownWaitsUntilNothingIsLeftToTake(bool coins, string waiting)
    {
        GameManager game = GameManagerTests.StartLevel();
        Parking.useTotalRings = !coins;
        Parking.useTotalCoins = coins;
        Park(50);
        // Three seconds inside with the goal unmet only show the waiting text.
        Stay(3f);
        Assert.Equal(waiting, Parking.timerText.text);
        Assert.False(Won);

        // Three calls take every coin and more than every ring. Both disable-win flags are on, so
        // the win that follows comes from the spot.
        for (int i = 0; i < 3; i++)
        {
            if (coins)
                game.DeductCoins();
            else
                game.DeductRings();
        }
        Stay(2.5f);
        Assert.True(Won);
    }

    [Fact]
    public void EndOnEnterPlaysTheEndSoundFreezesAndWinsOnTheNextFrame()
    {
        GameManagerTests.StartLevel();
        Parking.endOnEnter = true;
        // A collider other than the chassis entering leaves the timer hidden.
        Spot.SendMessage("OnTriggerEnter", GameObject.Find("Stop Line").GetComponent<BoxCollider>());
        Assert.False(Parking.timerText.gameObject.activeSelf);
        Park(50);
        // With endOnEnter, entering plays the end sound and freezes the car at once, while the win
        // menu waits one frame.
        Assert.True(GameManager.I.endOfLevelSound.enabled);
        Assert.True(GameManager.I.endOfLevelSound.isPlaying);
        Assert.True(GameObject.Find("Car").GetComponent<Rigidbody>().isKinematic);
        Assert.False(Won);
        Level.Play(0.1f);
        Assert.True(Won);
    }
}

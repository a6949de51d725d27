/*
 * Load empties the engine's scene, seeds the Level1 PlayerPrefs keys, creates every object and
 * fills the scripts' public fields. Play then advances the scene in frames of 0.1 s. No script
 * runs during Load, because the engine calls Awake and Start only on the next Frame. So every
 * field set here is in place when the scripts start, and a test may still change one between Load
 * and Play.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for one level: builds its scene in code, as Unity would load it, with the
/// PlayerPrefs that the menus leave before it, and runs its frames.
/// </summary>
public static class Level
{
    public static void Load()
    {
        Engine.Clear();
        // Each value lists the one-, two- and three-star thresholds in that order. The keys end
        // with the level name given to SimulatorManager below.
        PlayerPrefs.SetString("starTimesData_Level1", "90,60,30");
        PlayerPrefs.SetString("starScoreData_Level1", "100,200,300");
        PlayerPrefs.SetString("SelectedLevelGameObjectName", "Button Level1");

        var level = new GameObject("Level1");
        level.AddComponent<StarsManager>();
        GameObject collectables = Child(level, "Collectable Objects");
        collectables.AddComponent<CollectableObjets>();
        // Three names contain "Coin" and one contains "Energy", the strings set on GameManager
        // below, so the tests count 3 coins and 1 energy object.
        foreach (string name in new[] { "Coin 1", "Coin 2", "Coin 3", "Energy 1" })
            Child(collectables, name);
        GameObject rings = Child(level, "Passable Rings");
        rings.AddComponent<PassableRings>();
        Child(rings, "Ring 1");
        Child(rings, "Ring 2");

        var simulator = new GameObject("SimulatorManager").AddComponent<SimulatorManager>();
        simulator.currentLevelName = "Level1";
        simulator.currentLevelActive = level;

        var game = new GameObject("GameManager").AddComponent<GameManager>();
        game.coinObjectString = "Coin";
        game.energyObjectString = "Energy";
        game.ringObjectString = "Ring";
        // With both disable flags on, taking the last coin or ring does not win, so the win has to
        // come from the parking spot.
        game.collectCoinsForWin = game.passRingsForWin = game.disableWinForCoins = game.disableWinForRings = true;
        game.endOfLevelSound = new GameObject("End Sound").AddComponent<AudioSource>();
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<Soundtracks>();

        var ads = new GameObject("AdManager").AddComponent<AdManager>();
        ads.interstitialOnWin = ads.interstitialOnFailed = true;

        var menus = new GameObject("Menus").AddComponent<MenuHandlerGameplay>();
        menus.analytics = menus.gameObject.AddComponent<AnalyticsManager>();
        menus.gameplayCanvas = new GameObject("Gameplay");
        menus.coinsNumberLabel = Child(Child(menus.gameplayCanvas, "Coins"), "Label").AddComponent<Text>();
        menus.ringsNumberLabel = Child(Child(menus.gameplayCanvas, "Rings"), "Label").AddComponent<Text>();
        menus.gamewinCanvas = new GameObject("Win");
        GameObject total = Child(menus.gamewinCanvas, "Total");
        total.AddComponent<Text>();
        total.AddComponent<DisplayTotal>();
        menus.gamewinCanvas.SetActive(false);
        menus.gameoverCanvas = new GameObject("Game Over");
        menus.gameoverCanvas.SetActive(false);

        var car = new GameObject("Car") { tag = "Player" };
        car.AddComponent<RCCCarControllerV2>();
        car.AddComponent<Rigidbody>();
        var health = car.AddComponent<PlayerHealth>();
        health.currentHealth = 100;
        health.damagePerHit = 40;
        car.AddComponent<PlayerHandler>().takenPointsLabel = new GameObject("Points").AddComponent<Text>();
        GameObject chassis = Child(car, "Chasis");
        chassis.tag = "Chasis";
        chassis.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);

        var trafficLight = new GameObject("Traffic Light").AddComponent<TrafficLight>();
        // Lamps and pauses pair by index: red 3 s, yellow 1 s, green 3 s, then red again.
        trafficLight.lights = new[] { Child(trafficLight.gameObject, "Red"), Child(trafficLight.gameObject, "Yellow"), Child(trafficLight.gameObject, "Green") };
        trafficLight.pauses = new[] { 3, 1, 3 };
        trafficLight.stopCollider = Child(trafficLight.gameObject, "Stop Line");
        trafficLight.stopCollider.AddComponent<SemaphoreTriggerCollider>();
        trafficLight.stopCollider.AddComponent<BoxCollider>();

        var spot = new GameObject("Parking Spot");
        spot.transform.position = new Vector3(0, 0, 50);
        // The spot spans x −2..2, y −1..1 and z 47..53. The car's 2×1×4 chassis at z 50 spans z
        // 48..52 and fits wholly; at z 48 it spans z 46..50 and sticks out.
        spot.AddComponent<BoxCollider>().size = new Vector3(4, 2, 6);
        var parking = spot.AddComponent<ParkingSpot>();
        parking.useTotalRings = true;
        parking.timerText = Child(spot, "Timer").AddComponent<Text>();

        new GameObject("VehicleList").AddComponent<VehicleList>();
        var howTo = new GameObject("How To").AddComponent<LevelHowTO>();
        howTo.howTo = Child(howTo.gameObject, "Text");
        howTo.howTo.AddComponent<Text>();
    }

    // Runs frames of 0.1 s.
    public static void Play(float seconds)
    {
        // Rounding the frame count keeps float error in seconds × 10 from adding or dropping a
        // frame: 1.2 s gives 12 frames and 0.1 s gives one.
        for (int i = 0; i < System.Math.Round(seconds * 10); i++)
            Engine.Frame(0.1f);
    }

    /// <summary>
    /// The child keeps a local position of zero, so it sits at its parent's position.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}

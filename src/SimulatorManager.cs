using UnityEngine;

public class SimulatorManager : ALRORIOSingleton<SimulatorManager>
{
    // Prefixes the level's PlayerPrefs keys.
    public string currentLevelName;
    // The level object holding "Collectable Objects" and "Passable Rings".
    public GameObject currentLevelActive;
}

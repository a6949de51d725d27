/*
 * Runs a level from start to finish: on start it counts the coins, energy items and rings under
 * the active level, loads any saved star data and fills the coin and ring counters on the gameplay
 * menu. DeductCoins and DeductRings lower the remaining counts, update those labels and call
 * EndGame with "Win" once a count reaches zero; ParkingSpot reads the same remaining counts and
 * can also end the level. EndGame stops the car and picks stars from the player's remaining
 * health. On a first win it saves the stars, coins and unlock progress, then freezes physics,
 * silences audio and shows the result menu.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : ALRORIOSingleton<GameManager>
{
    [Header("Global Variables")]
    public float globalTimeScale;
    public int globalTargetFrameRate;
    /// <summary>
    /// Set true at the end of Start and cleared in EndGame.
    /// </summary>
    public bool inGame; 

    [Header("Reference Manager")]
    public GameObject playerObject;
    /// <summary>
    /// Found at run time as the Collectable Objects child of the active level; only its direct
    /// children are counted.
    /// </summary>
    public CollectableObjets collectableObjects;
    public PassableRings passableRings;
    /// <summary>
    /// Substrings matched against child names, so a child whose name holds both the coin and energy
    /// strings counts as both.
    /// </summary>
    public string coinObjectString;
    public string energyObjectString;
    public string ringObjectString;

    [Header("Game Settings")]
    public bool collectCoinsForWin;
    public bool passRingsForWin;
    /// <summary>
    /// When set, reaching zero coins no longer ends the game from DeductCoins, leaving the win to
    /// ParkingSpot or another caller of EndGame.
    /// </summary>
    public bool disableWinForCoins;
    public bool disableWinForRings;

    [Header("Cool Settings")]
    public bool useExplosions;
    public GameObject detonationPrefab;

    [Header("Player Settings")]
    public float totalEnergy;
    public float maxImpactSpeed;

    [Header("Score Settings")]
    public int startingScore;
    public int impactPenalty;
    public int minScoreToPass;

    [Header("Sound Settings")]
    public AudioSource endOfLevelSound;
    
    [Header("Debug Info Coins")]
    public int totalCoinObjectsInLevel;
    public int totalCoinObjects;

    [Header("Debug Info Rings")]
    public int totalRingObjectsInLevel;
    public int totalRingObjects;

    [Header("Debug Info Stars")]
    public int oneStarTime;
    public int twoStarsTime;
    public int threeStarsTime;
    public int oneStarScore;
    public int twoStarsScore;
    public int threeStarsScore;
    /// <summary>
    /// Best star count saved for this level and read at start; newStarsForThisLevel holds the count
    /// earned by the current win.
    /// </summary>
    public int currentStarsForThisLevel;
    public int newStarsForThisLevel;

    [Header("Debug Info Other")]
    public int totalEnergyObjects;    
    /// <summary>
    /// Raised by AddScore and shown on the win menu; separate from currentLevelScore, which Start
    /// seeds from startingScore.
    /// </summary>
    public int currentScore;

    [Header("Debug Info Score")]
    public int currentLevelScore;

    // Use this for initialization
    void Start()
    {
        // The player lookup waits one second, while the ring and collectable scans run after one
        // frame; assignGUIvalues waits 0.1 seconds so the totals are counted before the labels are
        // written.
        StartCoroutine(assignPlayerDelayed());
        StartCoroutine(assignRingsDelayed());
        StartCoroutine(assignCollectablesDelayed());

        currentLevelScore = startingScore;

        // GetInt returns 0 for a missing key, so a level never won starts with 0 stars.
        currentStarsForThisLevel = PlayerPrefs.GetInt(SimulatorManager.I.currentLevelName + "_currentLevelStars");
        string timeData = PlayerPrefs.GetString("starTimesData_" + SimulatorManager.I.currentLevelName);
        // The saved value is comma-separated, and its first three entries are the one, two and
        // three star times; for example "90,60,45" gives 90, 60 and 45. When nothing is stored,
        // all three fall back to 0. Fewer than three entries, or a non-integer entry, throws.
        if (timeData != string.Empty)
        {
            string[] starData = timeData.Split(new char[] { ',' });

            oneStarTime = int.Parse(starData[0]);
            twoStarsTime = int.Parse(starData[1]);
            threeStarsTime = int.Parse(starData[2]);
        }
        else
        {
            oneStarTime = 0;
            twoStarsTime = 0;
            threeStarsTime = 0;
        }

        // Same format and fallback as the time data, holding the one, two and three star scores.
        string scoreData = PlayerPrefs.GetString("starScoreData_" + SimulatorManager.I.currentLevelName);
        if (scoreData != string.Empty)
        {
            string[] starData = scoreData.Split(new char[] { ',' });

            oneStarScore = int.Parse(starData[0]);
            twoStarsScore = int.Parse(starData[1]);
            threeStarsScore = int.Parse(starData[2]);
        }
        else
        {
            oneStarScore = 0;
            twoStarsScore = 0;
            threeStarsScore = 0;
        }

        inGame = true;
        StartCoroutine(assignGUIvalues());
    }

    IEnumerator assignPlayerDelayed()
    {
        yield return new WaitForSeconds(1.00f);
        // EndGame and ProcessStarsScore read components from this object, so they depend on this
        // lookup unless the field was already set.
        playerObject = GameObject.FindGameObjectWithTag("Player");
    }
    
    IEnumerator assignGUIvalues()
    {
        yield return new WaitForSeconds(0.1f);
        // With coins required, the label starts at zero of the counted total, e.g. "0 / 5";
        // otherwise the label's parent panel is hidden.
        if (collectCoinsForWin)
        {
            MenuHandlerGameplay.Instance.coinsNumberLabel.text = "0 / " + totalCoinObjectsInLevel.ToString();
        }
        else
        {
            MenuHandlerGameplay.Instance.coinsNumberLabel.transform.parent.gameObject.SetActive(false);

        }
        if (passRingsForWin)
        {
            MenuHandlerGameplay.Instance.ringsNumberLabel.text = "0 / " + totalRingObjectsInLevel.ToString();
        }
        else
        {
            MenuHandlerGameplay.Instance.ringsNumberLabel.transform.parent.gameObject.SetActive(false);
        }
    }

    IEnumerator assignCollectablesDelayed()
    {
        yield return new WaitForSeconds(0.00f);
        // Throws if the active level has no child named Collectable Objects or that child lacks a
        // CollectableObjets component.
        collectableObjects = (CollectableObjets)SimulatorManager.I.currentLevelActive.transform.FindChild("Collectable Objects").gameObject.GetComponent(typeof(CollectableObjets));
        foreach (Transform child in collectableObjects.transform)
        {
            if (child.gameObject.name.Contains(coinObjectString))
            {
                totalCoinObjects++;
                totalCoinObjectsInLevel++;
            }
            if (child.gameObject.name.Contains(energyObjectString))
            {
                totalEnergyObjects++;
            }
        }
    }

    IEnumerator assignRingsDelayed()
    {
        yield return new WaitForSeconds(0.00f);
        // Throws if the active level has no Passable Rings child with a PassableRings component.
        passableRings = (PassableRings)SimulatorManager.I.currentLevelActive.transform.FindChild("Passable Rings").gameObject.GetComponent(typeof(PassableRings));
        foreach (Transform child in passableRings.transform)
        {
            if (child.gameObject.name.Contains(ringObjectString))
            {
                totalRingObjects++;
                totalRingObjectsInLevel++;
            }
        }
    }

    public void DeductCoins()
    {
        totalCoinObjects--;

        // With 5 coins in the level, the third call leaves 2 remaining and the label reads "3 /
        // 5".
        int collectedCoinCount = totalCoinObjectsInLevel - totalCoinObjects;
        MenuHandlerGameplay.Instance.coinsNumberLabel.text = collectedCoinCount.ToString() + " / " + totalCoinObjectsInLevel.ToString();

        // Once the count has reached zero, each further call drops it to -1, the clamp returns it
        // to 0, and the win check below passes again.
        if (totalCoinObjects <= 0)
        {
            totalCoinObjects = 0;
        }
        if (totalCoinObjects == 0 && !disableWinForCoins)
        {
            EndGame("Win");
        }
    }

    public void DeductRings()
    {
        totalRingObjects--;

        // Mirrors DeductCoins: with 4 rings, the first pass shows "1 / 4".
        int passedRingCount = totalRingObjectsInLevel - totalRingObjects;
        MenuHandlerGameplay.Instance.ringsNumberLabel.text = passedRingCount.ToString() + " / " + totalRingObjectsInLevel.ToString();

        if (totalRingObjects <= 0)
        {
            totalRingObjects = 0;
        }
        if (totalRingObjects == 0 && !disableWinForRings)
        {
            EndGame("Win");
        }
    }

    /// <summary>
    /// currentScore is what EndGameDelayed passes to the win menu's DisplayTotal.
    /// </summary>
    public void AddScore(int amount)
    {
        currentScore += amount;
    }

    public Vector3 getCurrentPlayerTransformPosition(GameObject player)
    {
        return player.transform.position;
    }

    public Quaternion getCurrentPlayerTransformRotation(GameObject player)
    {
        return player.transform.rotation;
    }

    public void EndGame(string status)
    {
        // Requires an RCCCarControllerV2 on playerObject; disabling it stops the car from being
        // driven.
        playerObject.GetComponent<RCCCarControllerV2>().enabled = false;
        inGame = false;

        MenuHandlerGameplay.Instance.DisableMenu(MenuHandlerGameplay.Instance.gameplayCanvas);        

        // Only "Win" and "Fail" are handled; any other status still stops the car and hides the
        // gameplay menu but shows no result.
        if (status == "Win")
        {
            MenuHandlerGameplay.Instance.analytics.LogScreenView("Game Win " + SimulatorManager.I.currentLevelName);
            if (AdManager.I.IsInterstitialOnWin())
            {
                StartCoroutine(showInterstitialDelayed());
            }

            // Order matters: ProcessStarsData sets newStarsForThisLevel, which SetGameScore adds
            // to the saved coins. SetGameScore also reads the passOnce flag before
            // SetUnlockedLevelCount sets it, so the coin reward is paid on the first win only.
            ProcessStarsData();
            SetGameScore(currentScore);
            SetUnlockedLevelCount();
        }
        else if (status == "Fail")
        {
            MenuHandlerGameplay.Instance.analytics.LogScreenView("Game Fail " + SimulatorManager.I.currentLevelName);
            if (AdManager.I.IsInterstitialOnFailed())
            {
                StartCoroutine(showInterstitialDelayed());
            }

        }
        StartCoroutine(EndGameDelayed(status));
    }

    void SetUnlockedLevelCount()
    {
        // GetInt returns 0 for a missing key, so the first win of a level raises
        // unlockedLevelCount by one, e.g. 3 to 4, and later wins change nothing.
        int oncePass = PlayerPrefs.GetInt("passOnce_" + SimulatorManager.I.currentLevelName);
        if (oncePass == 0)
        {
            //Set For Next Time
            PlayerPrefs.SetInt("passOnce_" + SimulatorManager.I.currentLevelName, 1);

                int unlockedLevelCount = PlayerPrefs.GetInt("unlockedLevelCount");
                int newunlockedLevelCount = unlockedLevelCount + 1;
                Debug.Log("New Level Unlock count: " + newunlockedLevelCount);
                PlayerPrefs.SetInt("unlockedLevelCount", newunlockedLevelCount);
        }
    }

    /// <summary>
    /// Adds the stars just earned to the PlayerCoins balance, e.g. 10 coins and 2 stars give 12,
    /// but saves it only while the level's passOnce flag is still 0.
    /// </summary>
    public void SetGameScore(int currentScore)
    {
        int coinValue = PlayerPrefs.GetInt("PlayerCoins");
        coinValue += newStarsForThisLevel;

        int oncePass = PlayerPrefs.GetInt("passOnce_" + SimulatorManager.I.currentLevelName);

        if (oncePass == 0)
        {
            PlayerPrefs.SetInt("PlayerCoins", coinValue);
        }
    }

    /// <summary>
    /// Both branches silence every AudioSource whose object has no Soundtracks component and make
    /// every Rigidbody kinematic so the scene stops moving. Each also shows its result menu; the
    /// win branch additionally shows currentScore through DisplayTotal when the win menu contains
    /// one.
    /// </summary>
    IEnumerator EndGameDelayed(string status)
    {
        if (status == "Win")
        {
            var allSources = FindObjectsOfType<AudioSource>();
            foreach (AudioSource aS in allSources)
            {
                if (aS.GetComponent<Soundtracks>() == null)
                {
                    aS.enabled = false;
                }
            }

            var allbodies = FindObjectsOfType<Rigidbody>();
            foreach (Rigidbody aR in allbodies)
            {
                aR.isKinematic = true;
            }

            MenuHandlerGameplay.Instance.EnableMenu(MenuHandlerGameplay.Instance.gamewinCanvas);

            if (MenuHandlerGameplay.Instance.gamewinCanvas.GetComponentInChildren<DisplayTotal>())
            {
                MenuHandlerGameplay.Instance.gamewinCanvas.GetComponentInChildren<DisplayTotal>().Display(currentScore);
            }

            yield return new WaitForSeconds(1.00f);
            Debug.Log("Delayed WIN");
        }
        else if (status == "Fail")
        {
            MenuHandlerGameplay.Instance.EnableMenu(MenuHandlerGameplay.Instance.gameoverCanvas);

            var allSources = FindObjectsOfType<AudioSource>();
            foreach (AudioSource aS in allSources)
            {
                if (aS.GetComponent<Soundtracks>() == null)
                {
                    aS.enabled = false;
                }
            }

            var allbodies = FindObjectsOfType<Rigidbody>();
            foreach (Rigidbody aR in allbodies)
            {
                aR.isKinematic = true;
            }

            yield return new WaitForSeconds(1.00f);
            Debug.Log("Delayed FAIL");
        }
    }

    IEnumerator showInterstitialDelayed()
    {
        // The result menu is enabled in the same frame EndGame runs, so the interstitial appears a
        // second after it.
        yield return new WaitForSeconds(1.00f);
        AdManager.I.DisplayInterstitial();
    }

    public void ProcessStarsData()
    {
        
        ProcessStarsScore();
    }

    void ProcessStarsScore()
    {
        // Stars follow remaining health: above 67 gives 3, above 34 up to 67 gives 2, and 34 or
        // less gives 1; for example 50 gives 2. Requires a PlayerHealth component on playerObject.
        float totalHealth = playerObject.GetComponent<PlayerHealth>().currentHealth;
        if (totalHealth > 67)
        {
            newStarsForThisLevel = 3;
        }
        else if (totalHealth > 34 && totalHealth <= 67)
        {
            newStarsForThisLevel = 2;
        }
        else if (totalHealth <= 34)
        {
            newStarsForThisLevel = 1;
        }
        else if (totalHealth <= 0)
        {
            newStarsForThisLevel = 0;
        }

        Debug.Log("Giving " + newStarsForThisLevel + " stars for this level.");

        // Only a better result is saved, written to the same key Start reads; an equal or lower
        // result leaves the stored best unchanged.
        if (newStarsForThisLevel > currentStarsForThisLevel)
        {
            setNewStarsTime(newStarsForThisLevel);
        }
    }

    public void setNewStarsScore(int newStarsForThisLevel)
    {
        string levelName = SimulatorManager.I.currentLevelName;
        PlayerPrefs.SetInt(levelName + "_currentLevelStars", newStarsForThisLevel);
    }

    public void setNewStarsTime(int newStarsForThisLevel)
    {
        string levelName = SimulatorManager.I.currentLevelName;
        PlayerPrefs.SetInt(levelName + "_currentLevelStars", newStarsForThisLevel);
    }
}

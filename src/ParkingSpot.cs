/*
 * Ends a level with a win when the car reaches this trigger zone, in one of two modes. With
 * endOnEnter set, the chassis entering silences other audio, plays the end-of-level sound and
 * freezes all physics bodies, and the next Update calls EndGame. Otherwise the chassis box must
 * sit wholly inside this box while Update runs a countdown, optionally only once all rings or all
 * coins are done. Leaving the zone hides the countdown, and sticking partly out also resets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingSpot : MonoBehaviour {

    public float timerLimit = 3f;
    private BoxCollider thisCollider;
    private BoxCollider playerCollider;

    private Bounds thisBounds;
    private Bounds otherBounds;

    public float timer;
    public Text timerText;
    public bool playerInBounds;

    public bool endOnEnter;
    bool enteredEnd;

    public bool useTotalCoins;
    public bool useTotalRings;

    void Start () {
        thisCollider = GetComponent<BoxCollider>();
        // Needs an object tagged Chasis with a BoxCollider; its bounds are the ones tested,
        // whichever collider fires the trigger callbacks.
        playerCollider = GameObject.FindGameObjectWithTag("Chasis").GetComponent<BoxCollider>();
        timer = timerLimit;
        timerText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Axis-aligned boxes are convex, so containing both the min and max corners means all of
    /// Encapsulating lies inside Encapsulator.
    /// </summary>
    public bool testBounds(Bounds Encapsulator, Bounds Encapsulating)
    {
        return Encapsulator.Contains(Encapsulating.min) && Encapsulator.Contains(Encapsulating.max);
    }

    void OnTriggerStay(Collider other)
    {
       
        if (!endOnEnter)
        {
            thisBounds = thisCollider.bounds;
            otherBounds = playerCollider.bounds;

            playerInBounds = testBounds(thisBounds, otherBounds);

            if (playerInBounds)
            {
                timerText.gameObject.SetActive(true);
            }
            else
            {
                // Resetting here means the full countdown must pass with the car wholly inside.
                timer = timerLimit;
                timerText.gameObject.SetActive(false);
            }
        }
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (endOnEnter && col.gameObject.tag == "Chasis")
        {
            enteredEnd = true;

            var allSources = FindObjectsOfType<AudioSource>();
            foreach (AudioSource aS in allSources)
            {
                if (aS.GetComponent<Soundtracks>() == null)
                {
                    aS.enabled = false;
                }
            }
            GameManager.I.endOfLevelSound.GetComponent<AudioSource>().enabled = true;
            GameManager.I.endOfLevelSound.Play();

            var allbodies = FindObjectsOfType<Rigidbody>();
            foreach (Rigidbody aR in allbodies)
            {
                aR.isKinematic = true;
            }
            Debug.Log("OnTriggerEnter with " + col.gameObject.name);
        }
        else if (!endOnEnter)
        {
            // Set for any collider entering; OnTriggerStay then replaces it with the real
            // containment test.
            playerInBounds = true;
            timerText.gameObject.SetActive(true);
        }
    }

    void OnTriggerExit()
    {
        // Any collider leaving clears the flag and hides the text, but the timer keeps its value.
        playerInBounds = false;
        timerText.gameObject.SetActive(false);
    }

    void Update()
    {
        if (playerInBounds && !endOnEnter)
        {
            // Rings are checked before coins, so when both flags are set only the ring count gates
            // the countdown.
            if (useTotalRings)
            {
                if (GameManager.I.totalRingObjects == 0)
                {
                    timer -= Time.deltaTime;
                    timerText.text = timer.ToString("N0");
                    // The win fires once the timer falls to 1, so a timerLimit of 3 takes about
                    // two seconds; N0 rounds the display, so 2.4 shows as 2.
                    if (timer <= 1)
                    {
                        GameManager.I.EndGame("Win");
                        // Disabling this component stops Update, so EndGame is called only once
                        // from here.
                        gameObject.GetComponent<ParkingSpot>().enabled = false;
                    }
                }
                else
                {
                    timerText.text = "Pass all rings...";
                }
            }
            else if (useTotalCoins)
            {
                if (GameManager.I.totalCoinObjects == 0)
                {
                    timer -= Time.deltaTime;
                    timerText.text = timer.ToString("N0");
                    if (timer <= 1)
                    {
                        GameManager.I.EndGame("Win");
                        gameObject.GetComponent<ParkingSpot>().enabled = false;
                    }
                }
                else
                {
                    timerText.text = "Collect all coins...";
                }
            }
            else
            {
                timer -= Time.deltaTime;
                timerText.text = timer.ToString("N0");
                if (timer <= 1)
                {
                    GameManager.I.EndGame("Win");
                    gameObject.GetComponent<ParkingSpot>().enabled = false;
                }
            }
        }
        else
        {
            // Set by OnTriggerEnter in endOnEnter mode, so the win is sent on the Update after the
            // car enters.
            if (enteredEnd == true)
            {
                GameManager.I.EndGame("Win");
                gameObject.GetComponent<ParkingSpot>().enabled = false;
            }
        }
    }
}

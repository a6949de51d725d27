using UnityEngine;

public class SemaphoreTriggerCollider : MonoBehaviour 
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Chasis" && gameObject.tag == "SemaphoreColliderSTOP")
        {
			// A chassis already inside a crossing passes this stop collider without penalty.
			if(col.gameObject.transform.root.GetComponent<PlayerHandler>().inCrossroad)
				return;
            if (ALRORIOSingleton<GameManager>.I.playerObject != null)
            {
				Debug.Log("PLAYER: Penalty - pass throuh red light!!!");

                ALRORIOSingleton<GameManager>.I.playerObject.GetComponent<PlayerHandler>().TakenPointsLabelText("Passed through red");
                ALRORIOSingleton<GameManager>.I.playerObject.GetComponent<PlayerHealth>().currentHealth -= ALRORIOSingleton<GameManager>.I.playerObject.GetComponent<PlayerHealth>().damagePerHit;
                // Zero counts as out of health, so a hit landing exactly on zero also ends the
                // round as a failure.
                if(ALRORIOSingleton<GameManager>.I.playerObject.GetComponent<PlayerHealth>().currentHealth <= 0)
                {
                    ALRORIOSingleton<GameManager>.I.inGame = false;
                    ALRORIOSingleton<GameManager>.I.EndGame("Fail");
                }
            }
        }
    }
}

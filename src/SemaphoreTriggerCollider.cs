/*
 * Penalizes running a red light: when a "Chasis"-tagged collider enters this object while it is
 * tagged "SemaphoreColliderSTOP", it skips the penalty if the car is in a crossroad, otherwise it
 * shows a label, subtracts damagePerHit from health and ends the game with "Fail" at zero health.
 */
using UnityEngine;

public class SemaphoreTriggerCollider : MonoBehaviour 
{
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Chasis" && gameObject.tag == "SemaphoreColliderSTOP")
        {
			if(col.gameObject.transform.root.GetComponent<PlayerHandler>().inCrossroad)
				return;
            // The penalty goes to GameManager's playerObject, not to the colliding object.
            if (GameManager.I.playerObject != null)
            {
				Debug.Log("PLAYER: Penalty - pass throuh red light!!!");

                GameManager.I.playerObject.GetComponent<PlayerHandler>().TakenPointsLabelText("Passed through red");
                GameManager.I.playerObject.GetComponent<PlayerHealth>().currentHealth -= GameManager.I.playerObject.GetComponent<PlayerHealth>().damagePerHit;
                // With health 10 and damagePerHit 10, health becomes 0 and the game ends.
                if(GameManager.I.playerObject.GetComponent<PlayerHealth>().currentHealth <= 0)
                {
                    GameManager.I.inGame = false;
                    GameManager.I.EndGame("Fail");
                }
            }
        }
    }
}

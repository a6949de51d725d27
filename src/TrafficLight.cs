/*
 * Loops forever through the lights, tagging the stop collider by whether the current light is
 * named "Red", then waiting that light's pause.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;

public class TrafficLight : MonoBehaviour {

	public GameObject[] lights;
	public int[] pauses;
	public int initialPause;

	public GameObject stopCollider;
	public int lightIndex=0;

	IEnumerator Start(){

		while(true){

			if (lights [lightIndex].gameObject.name != "Red") {
				stopCollider.gameObject.tag = "SemaphoreColliderGO";
			} else {
				stopCollider.gameObject.tag = "SemaphoreColliderSTOP";
			}

			foreach (GameObject light in lights) {
				light.gameObject.SetActive(true);
			}

			// Only the current light is hidden; pauses needs at least as many entries as lights.
			lights [lightIndex].gameObject.SetActive (false);
			yield return new WaitForSeconds (pauses[lightIndex]);
			lightIndex++;

			// With three lights, the index goes 2, 3, then back to 0.
			if(lightIndex >= lights.Length){
				lightIndex = 0;
			}
		}

	}

}

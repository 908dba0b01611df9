/*
 * Shows the direction sign while the player is inside, then destroys itself on exit.
 */
using UnityEngine;

public class yon_sign : MonoBehaviour {


	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player") {
			OkManager.sign = true;
		}
	}

	void OnTriggerExit(Collider col){
		if (col.tag == "Player") {
			OkManager.sign = false;
			Destroy (gameObject);
		}
	}
}

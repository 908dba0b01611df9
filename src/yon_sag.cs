/*
 * Shows the right-turn arrow while the player is inside, then destroys itself on exit.
 */
using UnityEngine;

public class yon_sag : MonoBehaviour {


	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player") {
			OkManager.saga_don = true;
		}
	}
	void OnTriggerExit(Collider col){
		if (col.tag == "Player") {
			OkManager.saga_don = false;
			Destroy (gameObject);
		}
	}
}

/*
 * Shows the left-turn arrow while the player is inside, then destroys itself on exit.
 */
using UnityEngine;

public class yon_sol : MonoBehaviour {

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player") {
			OkManager.sola_don = true;
		}
	}

	void OnTriggerExit(Collider col){
		if (col.tag == "Player") {
			OkManager.sola_don = false;
			Destroy (gameObject);
		}
	}
}

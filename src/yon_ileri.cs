/*
 * Shows the forward arrow while the player is inside, then destroys itself on exit so it acts only
 * once.
 */
using UnityEngine;

public class yon_ileri : MonoBehaviour {


	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player") {
			OkManager.ileri_git = true;
		}
	}

	void OnTriggerExit(Collider col){
		if (col.tag == "Player") {
			OkManager.ileri_git = false;
			Destroy (gameObject);
		}
	}
}

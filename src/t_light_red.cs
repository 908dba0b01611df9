/*
 * Sets the static kirmizi flag when the player enters this trigger; Start clears it for each
 * scene.
 */
using UnityEngine;

public class t_light_red : MonoBehaviour {

	public static bool kirmizi;
	// Use this for initialization
	void Start () {
		kirmizi = false;
		
	}
	
	void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == "Player") {
			kirmizi = true;
		}
	}
}

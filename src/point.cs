/*
 * Counts each pass of the player through this trigger in the static point_number and tells the
 * scene's Checkpoint to advance.
 */
using UnityEngine;

public class point : MonoBehaviour {

	public static int point_number;
	private Checkpoint cp;
	bool next;

	void OnEnable(){
		cp = GameObject.FindObjectOfType<Checkpoint> ();
	}

	// Use this for initialization
	void Start () {
		point_number = 0;
		cp = GameObject.FindObjectOfType<Checkpoint> ();
		next = true;
	}
	
	void OnTriggerEnter(Collider col) {
		// next blocks repeat counts while the player stays inside, and OnTriggerExit arms it
		// again.
		if (col.tag == "Player" && next == true) {
			point_number += 1;
			cp.NextPoint ();
			next = false;
		}
	}

	void OnTriggerExit(Collider col) {
		if (col.tag == "Player") {
			next = true;
		}
	}
}

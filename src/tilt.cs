/*
 * Maps device tilt to wheelAngle: an acceleration.x of 0.3 gives -150.
 */
using UnityEngine;

public class tilt : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		steer.wheelAngle = -Input.acceleration.x * 500;
	}
}

/*
 * Initialises the StartApp wrapper, then loads an ad.
 */
using UnityEngine;
using StartApp;

public class Reklam_Yukle : MonoBehaviour {

	void Start () {

		StartAppWrapper.init ();
		StartAppWrapper.loadAd ();
	}
}

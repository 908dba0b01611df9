/*
 * Loops a linear y rotation on this object and, when alt is set, bobs alt 0.8 units down and back.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public GameObject alt ;

	void Start () {
		iTween.RotateBy (gameObject, iTween.Hash("y",.5f , "loopType", iTween.LoopType.loop,"easeType", "linear"));
		if (alt != null) {
			iTween.MoveBy (alt, iTween.Hash ("y", -.8f, "loopType", "pingPong", "easeType", "linear"));
		}

	}

}

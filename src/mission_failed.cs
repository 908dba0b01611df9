/*
 * Sets the static m_failed flag when a collider tagged "fail" touches this trigger; Start clears
 * it for each scene.
 */
using UnityEngine;
using EVP;
using UnityEngine.SceneManagement;
public class mission_failed : MonoBehaviour {

public static bool m_failed;

	// Use this for initialization
	void Start () {
		m_failed = false;
	}

 
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "fail"){
			m_failed = true;
			Debug.Log ("vay keko çarptın");
		}
	}
}

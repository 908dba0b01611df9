/*
 * Applies the player's saved garage choices when the scene starts: plate text, front and rear
 * suspension travel, one spoiler, one rim set, body colour and window tint. Each value is read
 * from PlayerPrefs with a fallback. ResetJant hides every rim and then SetJant shows the chosen
 * set. The colour indices pick fixed Color32 values that are written into the assigned materials.
 */
using UnityEngine;

public class Modifiye : MonoBehaviour {

	public TextMesh plaka;
	private string plakaString;
	public WheelCollider[] wc;
	public GameObject[] spoyler;
	public GameObject[] j_0;
	public GameObject[] j_1;
	public GameObject[] j_2;
	public GameObject[] j_3;
	public GameObject[] j_4;
	public Material mat;
	public Material mat2;
	public Material mat3;
	private int jant_str;
	private int spoyler_str;
	private int renk_str;
	private int camRenk_str;

	void Start () {
		//Plaka 
		plakaString = PlayerPrefs.GetString ("plaka", "DEMO 34");
		plaka.text = plakaString;

		//Süspansiyon 
		wc [0].suspensionDistance = PlayerPrefs.GetFloat ("sus_on", 0.15f);
		wc [1].suspensionDistance = PlayerPrefs.GetFloat ("sus_on", 0.15f);
		wc [2].suspensionDistance = PlayerPrefs.GetFloat ("sus_arka", 0.15f);
		wc [3].suspensionDistance = PlayerPrefs.GetFloat ("sus_arka", 0.15f);

		renk_str = PlayerPrefs.GetInt ("renk", 0);
		// GetInt with no default returns 0 for a missing key, so a tint that was never saved
		// selects case 0.
		camRenk_str = PlayerPrefs.GetInt ("renkCam");

		//Jant 

		jant_str = PlayerPrefs.GetInt ("jant", 0);

		//Spoyler 
		spoyler_str = PlayerPrefs.GetInt ("spoyler", 0);
		// Only the spoiler at the saved index is switched on, and that index is used as stored.
		spoyler [spoyler_str].SetActive (true);

		// Every rim is hidden before one set is shown, so exactly one set is left visible; an
		// unknown index falls back to j_0.
		ResetJant ();
		switch (jant_str) {
		case 0:
			SetJant (j_0);
			break;
		case 1:
			SetJant (j_1);
			break;
		case 2:
			SetJant (j_2);
			break;
		case 3:
			SetJant (j_3);
			break;
		case 4:
			SetJant (j_4);
			break;
		default:
			SetJant (j_0);
			break;
		}

		switch (renk_str) {
		case 0:
			SetColor (mat, 255, 255, 255, 255);
			SetColor (mat2, 255, 255, 255, 255);
			break;
		case 1:
			SetColor (mat, 50, 50, 50, 255);
			SetColor (mat2, 50, 50, 50, 255);
			break;
		case 2:
			SetColor (mat, 255, 0, 0, 255);
			SetColor (mat2, 255, 0, 0, 255);
			break;
		case 3:
			SetColor (mat, 0, 200, 0, 255);
			SetColor (mat2, 0, 200, 0, 255);
			break;
		case 4:
			SetColor (mat, 0, 120, 200, 255);
			SetColor (mat2, 0, 120, 200, 255);
			break;
		case 5:
			SetColor (mat, 255, 240, 0, 255);
			SetColor (mat2, 255, 240, 0, 255);
			break;
		case 6:
			SetColor (mat, 0, 160, 140, 255);
			SetColor (mat2, 0, 160, 140, 255);
			break;
		default:
			SetColor (mat, 255, 255, 255, 255);
			SetColor (mat2, 255, 255, 255, 255);
			break;
		}

		// The tint uses alpha as well as colour: case 2 writes alpha 150, which Color32 turns into
		// about 0.59 opacity, while case 0 writes 50, about 0.2.
		switch (camRenk_str) {
		case 0:
			SetCamColor (mat3, 255, 255, 255, 50);
			break;
		case 1:
			SetCamColor (mat3, 100, 100, 100, 80);
			break;
		case 2:
			SetCamColor (mat3, 0, 0, 0, 150);
			break;
		case 3:
			SetCamColor (mat3, 255, 255, 130, 50);
			break;
		case 4:
			SetCamColor (mat3, 255, 100, 100, 60);
			break;
		case 5:
			SetCamColor (mat3, 90, 75, 255, 60);
			break;
		case 6:
			SetCamColor (mat3, 0, 160, 140, 100);
			break;
		default:
			SetCamColor (mat3, 255, 255, 255, 50);
			break;
		}

	}

	private void ResetJant(){

		// Each of the five rim arrays needs at least four entries.
		for (int i = 0; i < 4; i++) {
			j_0[i].SetActive(false);
			j_1[i].SetActive (false);
			j_2[i].SetActive (false);
			j_3[i].SetActive (false);
			j_4[i].SetActive (false);
		}
	}

	private void SetJant(GameObject[] j){
		for (int i = 0; i < j.Length; i++) {
			j [i].SetActive (true);
		}
	}

	private void SetColor(Material mat, byte i1, byte i2, byte i3,byte i4){
		// Changing a material recolours every renderer that shares it.
		mat.SetColor ("_DiffuseColor", new Color32(i1, i2, i3, i4));
	}

	private void SetCamColor(Material mat, byte i1, byte i2, byte i3,byte i4){
		mat.SetColor ("_Color", new Color32(i1, i2, i3, i4));
	}

}

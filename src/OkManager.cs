/*
 * Each frame, shows or hides the route arrows and the direction sign from static flags. The yon_*
 * trigger scripts set a flag when the player enters and clear it when the player leaves.
 */
using UnityEngine;

public class OkManager : MonoBehaviour {

	public GameObject sag;
	public GameObject sol;
	public GameObject ileri;
	public GameObject yon_sign;

	public static bool sign;

	public static bool saga_don;
	public static bool sola_don;
	public static bool ileri_git;

	private bool sayi_mi_sol;
	private bool sayi_mi_sag;

	void Start () {
		// Static flags outlive a scene reload, so they are cleared here and each scene starts with
		// every arrow hidden.
		sign = false;
		saga_don = false;
		sola_don = false;
		ileri_git = false;
	}

	void Update () {
		Oklar ();
	}

	private void Oklar(){
		if (saga_don == true) {
			sag.SetActive (true);
			if (sayi_mi_sag == true) {
				sayi_mi_sag = false;
			}

		} else {
			sayi_mi_sag = true;
			sag.SetActive (false);
		}

		if (sola_don == true) {
			sol.SetActive (true);
			if(sayi_mi_sol == true){
				sayi_mi_sol = false;
			}

		} else {
			sol.SetActive (false);
			sayi_mi_sol = true;
		}

		if(ileri_git == true){
			ileri.SetActive (true);
		}else{
			ileri.SetActive (false);
		}

		if (sign == true) {
			yon_sign.SetActive (true);
		} else {
			yon_sign.SetActive (false);
		}
	}
}

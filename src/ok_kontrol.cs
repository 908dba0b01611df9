/*
 * Turns held steering buttons into steer.wheelAngle. While sol_deger is set, the angle rises 900
 * per second up to 500. After release, sol_deger2 brings it back down to 0. The right side mirrors
 * this towards -500.
 */
using UnityEngine;

public class ok_kontrol : MonoBehaviour {

	public static bool sag_deger;
	public static bool sol_deger;
	public static bool sag_deger2;
	public static bool sol_deger2;
	// Use this for initialization
	void Start () {
		sag_deger = false;
		sol_deger = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (sol_deger == true) {
			steer.wheelAngle += Time.deltaTime * 900;
			// Starting from centre, the limit is reached after 500 / 900, about 0.56 seconds.
			if (steer.wheelAngle > 500) {
				steer.wheelAngle = 500;
			}
		} else if(sol_deger == false && sol_deger2 == true){
			steer.wheelAngle -= Time.deltaTime * 900;
			if (steer.wheelAngle < 0) {
				steer.wheelAngle = 0;
				sol_deger2 = false;
			}
		}
		if (sag_deger == true) {
			steer.wheelAngle -= Time.deltaTime * 900;
			if (steer.wheelAngle < -500) {
				steer.wheelAngle = -500;
			}
		} else if(sag_deger == false && sag_deger2 == true){
			steer.wheelAngle += Time.deltaTime * 900;
			if (steer.wheelAngle > 0) {
				steer.wheelAngle = 0;
				sag_deger2 = false;
			}
		}
	}
}

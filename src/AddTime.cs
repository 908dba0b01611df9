/*
 * Moves a time pickup between four points in pos and refills the bar image named timeBar when the
 * Player touches it. Start places the pickup at a random point, and each entry jumps it to a point
 * other than rnd, the index of the point it stands on. The next flag is cleared on entry and set
 * again on exit, so one pass through the trigger counts only once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class AddTime: MonoBehaviour
{	
	public Transform[] pos;

	private Image timeBar;
	private GameObject time_;

	int rnd;
	int rnd2;
	bool next;

	 void Start()
	{
		next = true;
		time_ = GameObject.Find ("timeBar");

		timeBar = time_.GetComponent<Image>();

		// The integer Range excludes its maximum, so rnd is 0 to 3 and the default case is never
		// reached. pos needs at least four entries.
		rnd = UnityEngine.Random.Range (0, 4);

		switch (rnd) {

		case 0:
			{
				transform.position = pos [0].position;
				break;
			}
		case 1:
			{
				transform.position = pos [1].position;
				break;
			}
		case 2:
			{
				transform.position = pos [2].position;
				break;
			}
		case 3:
			{
				transform.position = pos [3].position;
				break;
			}


		default:
			{
				transform.position = pos [1].position;
				break;
			}
		
				}
			
	}



	 void OnTriggerEnter (Collider col)
	{
		
		if (col.gameObject.tag == "Player" && next) 
		{
			if (timeBar != null) {

				timeBar.fillAmount = 1f;
				

			}



			///shpere sec

			if (rnd == 3) {

				// rnd2 is accepted unless it equals rnd. Example: with rnd 3, a draw of 3 sends
				// the pickup to pos[0], and a draw of 1 uses pos[1].
				rnd2 = UnityEngine.Random.Range (0, 4);

				if (rnd2 != 3) {

					transform.position = pos [rnd2].position;

				} else {

					transform.position = pos [0].position;
				}

			}

			else if(rnd == 2){

				rnd2 = UnityEngine.Random.Range (0, 4);

				if (rnd2 != 2) {

					transform.position = pos [rnd2].position;

				} else {

					transform.position = pos [1].position;
				}


			}
			else  if(rnd == 1){


				rnd2 = UnityEngine.Random.Range (0, 4);

				if (rnd2 != 1) {

					transform.position = pos [rnd2].position;

				} else {

					transform.position = pos [2].position;
				}
				}
			else{
				rnd2 = UnityEngine.Random.Range (0, 4);

				if (rnd2 != 0) {

					transform.position = pos [rnd2].position;

				} else {

					transform.position = pos [3].position;
				}}




			rnd = rnd2 != rnd ? rnd2 : 3 - rnd;

			Debug.Log ("girdi ");
			next = false;
		}
	}


	 void OnTriggerExit(Collider col)
	{

		if (col.gameObject.tag == "Player")  {

			next = true;

			Debug.Log ("çıktııııı ");
		}
	}



}

/*
 * Runs the timed free-drive mode. Each frame the time image's fillAmount drains, so a full bar
 * empties in timer seconds. At zero the game-over panel appears, the shared driving inputs are
 * zeroed and the controls are hidden. A StartApp ad is shown on roughly one run in three.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EVP;

public class Free_menu : MonoBehaviour
{
	public GameObject Gameover;
	public GameObject Control;
	bool zamanDevam;
	bool boolCheck;

	public Image time;

	float timer = 90f;

	int rnd;
	
	void Start ()
	{
		zamanDevam = true;

		boolCheck = true;
		
		// rnd is 0 to 2, and only a value of 1 shows the ad at game over.
		rnd = UnityEngine.Random.Range (0, 3);
		StartApp.StartAppWrapper.init ();
		StartApp.StartAppWrapper.loadAd ();
	}
	
	void Update ()
	{
		if (boolCheck) {
			GameOver ();
		}

		if (zamanDevam) {
			// Example: with timer 90 at 60 frames per second, each frame removes about 1/5400 of
			// the bar, so a full bar lasts 90 seconds.
			time.fillAmount -= 1.0f / timer * Time.deltaTime;
		}
	}

	void GameOver()
	{	
		if(time.fillAmount <= 0f)
		{
			Reset ();
			
			Gameover.SetActive(true);
			boolCheck = false;
			
			if (rnd == 1) {
				StartApp.StartAppWrapper.showAd ();
				StartApp.StartAppWrapper.loadAd ();
			}		}
	}

	void Reset(){
		steer.wheelAngle = 0;
		VehicleStandardInput.gaz = 0;
		VehicleStandardInput.fren = 0;
		VehicleStandardInput.elFreni =0;
		Control.SetActive(false);
	}
	public void Menu(){
		SceneManager.LoadScene(0);
	}

	public void LevelSelect(){
		SceneManager.LoadScene(3);
	}
	
	public void Restart(){
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}

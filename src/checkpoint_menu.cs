/*
 * Runs a timed checkpoint level once AfterStart has been called. Update drains a fill bar over the
 * level time and checks each frame whether time is up or every checkpoint is collected. Either
 * ending shows its panel, zeroes the car inputs, hides the controls and invokes its event. After
 * that, updateCheck stops any further checks.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;


public class checkpoint_menu : MonoBehaviour {

	private GameObject ana;
	public GameObject timeUp;
	public GameObject finished;
	private float timer = 90;
	private bool zamanDevam;
	public Image time;
	public Text collected;
	private int rnd;
	private bool updateCheck;

	public LevelFinishEvent LevelFinishListeners ;
	public LevelGameOverEvent LevelGameOverEventListeners;
	public void AfterStart () {
		time.transform.parent.gameObject.SetActive (true);
		ana = GameObject.Find("Control");
		Checkpoint c = GameObject.FindObjectOfType<Checkpoint>();
			c.Init ();
			// Both flags start false, so Update does nothing until AfterStart has run.
			timer = c.levelTime;

		time.fillAmount = 1;
		zamanDevam = true;
			rnd = Random.Range (0, 3);
			updateCheck = true;

	}

	public void SetTimer (float time)	{
		timer = time;
	}
	
	// Update is called once per frame
	void Update () {

			if (updateCheck == true) {
				GameOver ();
				if (updateCheck) Finished ();
			}

		if (zamanDevam == true) {
			// Each frame subtracts deltaTime / timer: with timer at 90 the bar drops 1/90 per
			// second and is empty after 90 seconds. SetTimer changes the rate for whatever fill
			// remains.
			time.fillAmount -= 1 / timer * Time.deltaTime;
		}
	}

	private void GameOver(){
		if (time.fillAmount <= 0) {
			
			if (zamanDevam == true) {
				timeUp.SetActive (true);
				Reset ();
				zamanDevam = false;
			}

			LevelGameOverEventListeners.Invoke (LevelType.CHECKPOINT);
			updateCheck = false;	
		}

	}

	private void Finished(){
		if (Checkpoint.cp_point >= Checkpoint.cp_total) {
			// The level is marked done under a key such as "cp_5" for level 5.
			PlayerPrefs.SetInt("cp_"+Level_Cp.selectedLeveL_cp, 1);
			Reset ();
			Debug.Log ("sdaas " + PlayerPrefs.GetInt ("cp_0", 0));
			finished.SetActive (true);
			collected.text = "Collected " + Checkpoint.cp_point;
			updateCheck = false;
			LevelFinishListeners.Invoke (LevelType.CHECKPOINT , Level_Cp.selectedLeveL_cp);
		}

	}

	private void Reset(){
		
		steer.wheelAngle = 0;
		EVP.VehicleStandardInput.gaz = 0;
		EVP.VehicleStandardInput.fren = 0;
		EVP.VehicleStandardInput.elFreni = 0;
		ana.SetActive (false);
	}

	public void NextLevel()	{
		if (Level_Cp.selectedLeveL_cp == 39) {
			SceneManager.LoadScene (0);
		} else {
			// The level index is static, so the reloaded scene starts on the next level; after
			// level 39 the game returns to scene 0 instead.
			Level_Cp.selectedLeveL_cp++;	
			Restart ();
		}	
	}

	public void Menu(){
		SceneManager.LoadScene (0);
	}

	public void LevelSelect(){
		SceneManager.LoadScene (1);
	}

	public void Restart(){
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}
}

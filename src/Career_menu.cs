/*
 * Decides how a career level ends. After AfterStart caches the car's Rigidbody and the finish
 * object, Update checks every frame whether the car is stopped at the finish or whether a static
 * crash, wrong-way or red-light flag is set. Either outcome zeroes the shared driving inputs,
 * hides the controls, shows a panel and fires the matching event. Clearing boolCheck then stops
 * all further checks. The button methods load scenes by index or reload the active scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Events;
using EVP;

public class Career_menu : MonoBehaviour
{
	public float degree = 0.8f;//hedefin yakınınlık derecesi level bitiriileyilmesi için

    private static bool EndGameState;

	public GameObject car;
	public GameObject Gameover;
	public GameObject Levelfinish;
	public GameObject Control;

	public Text reason;
	private float deltaX;
	private float deltaZ;
	private Rigidbody engineRpm;

	private GameObject finish;

	int rnd;

	public GameObject timeObject;

	public LevelFinishEvent LevelFinishListeners;
	public LevelGameOverEvent LevelGameOverEventListeners;

	bool boolCheck;
	bool __StartCalled = false;
	void Start ()
    {
	   
    }

	/// <summary>
	/// Update does nothing until this runs, because boolCheck starts false. Later calls return
	/// early.
	/// </summary>
	public void AfterStart()
	{
		if (__StartCalled)
			return;

		__StartCalled = true;

		engineRpm = car.GetComponent<Rigidbody> ();

		boolCheck = true;

		finish = GameObject.Find ("finish");

		timeObject.SetActive (false);

		rnd = UnityEngine.Random.Range (0, 3);
	}

	void Update ()
	{
		if (boolCheck) {

			FinishControl ();

			LevelFinish ();

			if (boolCheck) GameOver ();
		}
	}


	void FinishControl()
	{

		if (finish == null)
			return;

		deltaX = Mathf.Abs(car.transform.position.x - finish.transform.position.x); //Car ile hedef okunun arasındaki fark
		deltaZ = Mathf.Abs(car.transform.position.z - finish.transform.position.z);
	
		// Only X and Z are compared. Example: with degree 0.8, offsets of 0.5 and 0.7 count as at
		// the finish, and 0.9 on either axis does not.
		if (deltaX < (degree) && deltaZ < (degree))
		{
            EndGameState = true;
		}
        else
        {
            EndGameState = false;
	
        }
	

	}

	void GameOver()
	{	
	if(CollisionDetect.gameOver || mission_failed.m_failed || t_light_red.kirmizi)
		{
			Reset ();

			Gameover.SetActive(true);
			boolCheck = false;


			//if collided game over

			//if wrong way game over

			//if redlight game over

			if (t_light_red.kirmizi) {
			
				// The red light is tested first, so it names the reason when several flags are set
				// together.
				reason.text = "Red Light";
			} else if (mission_failed.m_failed) {

				reason.text = "Wrong Way";

			} else {

				reason.text = "Crashed";

			}

			LevelGameOverEventListeners.Invoke(LevelType.CAREER);

			boolCheck = false;
		}

	}

	void LevelFinish()
	{

		if (EndGameState)
	    {
			// The car must also be almost still, with speed under 0.1, so driving across the spot
			// does not finish the level.
			if(engineRpm.velocity.magnitude < 0.1f)
	        {
				
		        // Marks the level as done by storing 1 under the key career_ followed by the level
		        // index.
		        PlayerPrefs.SetInt("career_"+Level_Career.selectedLeveL_career, 1);
		        Reset();
		        Levelfinish.SetActive(true);
				boolCheck = false;

				LevelFinishListeners.Invoke(LevelType.CAREER,Level_Career.selectedLeveL_career);
	        }
	    }
	}
	void Reset(){
		steer.wheelAngle = 0;
		VehicleStandardInput.gaz = 0;
		VehicleStandardInput.fren = 0;
		VehicleStandardInput.elFreni = 0;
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

	public void NextLevel(){
	
		// Index 39 counts as the last level, so finishing it goes back to scene 0 instead of
		// advancing.
		if (Level_Career.selectedLeveL_career == 39) {
			SceneManager.LoadScene (0);
		} else {
			Level_Career.selectedLeveL_career++;
			Restart();
		}

	}
}

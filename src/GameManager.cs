/*
 * Runs a park level for the car that GameController assigns. AfterStart does the setup, after
 * which Update checks each frame whether the car is stopped at the object named finish, and
 * otherwise whether it crashed or the time bar emptied. Either ending zeroes the shared input
 * values, hides the controls, shows the matching panel and raises a UnityEvent; a finish also
 * stores a star rating in PlayerPrefs. Until AfterStart runs, both Update flags are false and
 * nothing happens.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class LevelFinishEvent : UnityEngine.Events.UnityEvent<LevelType, int> {}

[System.Serializable]
public class LevelGameOverEvent : UnityEngine.Events.UnityEvent<LevelType> {}

public class GameManager : MonoBehaviour
{
  public GameObject car;
  public GameObject Gameover;
  public GameObject Levelfinish;
  public GameObject Control;
  public GameObject[] stars;
  float timer = 90;
  float timer2;
  bool zamanDevam;
  public Image time;
  public Text reason;
  public float degree = 0.8f;
  private static bool EndGameState;
  private float deltaX;
  private float deltaZ;
  private Rigidbody engineRpm;
  private GameObject finish;
  bool boolCheck;
  private DestroyPin dp;
  int rnd;
  public LevelFinishEvent LevelFinishListeners;
  public LevelGameOverEvent LevelGameOverEventListeners;

  private bool __StartCalled = false;
  
  void Start()
  {
  }
  
  /// <summary>
  /// The flag makes repeat calls do nothing. car must be set first, since its Rigidbody is read
  /// here; the timer defaults to 90 seconds, or to DestroyPin's timer when one exists.
  /// </summary>
  public void AfterStart() {
    if (__StartCalled) {
      return;
    }
    __StartCalled = true;
    
    time.transform.parent.gameObject.SetActive(true);
    engineRpm = car.GetComponent<Rigidbody>();
    boolCheck = true;
    finish = GameObject.Find("finish");
    zamanDevam = true;

    dp = FindObjectOfType<DestroyPin>();
    if (dp == null)
    {
        SetTimer(90);
    }
    else
    {
        SetTimer(dp.timer);
    }

    rnd = Random.Range(0,4);
  }

    public void SetTimer(float time)
    {
        timer2 = time;
        timer = time;
    }

    void Update()
    {
        if (boolCheck)
        {
            FinishControl();
            LevelFinish();
            // GameOver is skipped once LevelFinish has ended the level, so a finish and a timeout
            // in one frame count as a finish.
            if (boolCheck) GameOver();
        }
        if (zamanDevam)
        {
            // The bar drains 1/timer per second, so a full bar of 1 empties in timer seconds,
            // about 0.011 per second with 90. timer2 counts the seconds left for the star rating.
            time.fillAmount -= 1 / timer * Time.deltaTime;
            timer2 -= Time.deltaTime;
        }
        
    }

    void FinishControl()
    {
        if (finish == null) {
          return;
        }
        deltaX = Mathf.Abs(car.transform.position.x - finish.transform.position.x);
        deltaZ = Mathf.Abs(car.transform.position.z - finish.transform.position.z);
        // Each axis is tested on its own, so the goal zone is a square of half-width degree; with
        // 0.8, offsets of 0.5 and 0.7 count as inside.
        if (deltaX < degree && deltaZ < degree) { EndGameState = true; }
        else EndGameState = false;
    }

    void GameOver()
    {
        if (CollisionDetect.gameOver || time.fillAmount <= 0)
        {
            Reset();
            Gameover.SetActive(true);
            if (CollisionDetect.gameOver) reason.text = "Crashed";
            else reason.text = "Time Is Up";
            LevelGameOverEventListeners.Invoke(LevelType.PARK);
            boolCheck = false;
        }
    }

    void LevelFinish()
    {
        if (EndGameState)
        {
            if (engineRpm.velocity.magnitude < 0.1f)
            {
                Reset();
                Levelfinish.SetActive(true);
                // Stars by time left: above 20 gives 3, above 6 gives 2, else 1. The 2 and 1 cases
                // keep a better stored rating, so finishing with 10 seconds left over a saved 3
                // still stores 3.
                if (timer2 > 20)
                {
                    PlayerPrefs.SetInt("p_" + Level_Park.selectedLeveL_park, 3);
                    stars[2].SetActive(true);
                }
                else if (timer2 > 6)
                {
                    PlayerPrefs.SetInt("p_" + Level_Park.selectedLeveL_park, Mathf.Max(2, PlayerPrefs.GetInt("p_" + Level_Park.selectedLeveL_park)));
                    stars[1].SetActive(true);
                }
                else
                {
                    PlayerPrefs.SetInt("p_" + Level_Park.selectedLeveL_park, Mathf.Max(1, PlayerPrefs.GetInt("p_" + Level_Park.selectedLeveL_park)));
                    stars[0].SetActive(true);
                }
                print("finished time " + timer2);
                boolCheck = false;
                LevelFinishListeners.Invoke(LevelType.PARK, Level_Park.selectedLeveL_park);
            }
        }
    }

    void Reset()
    {
        steer.wheelAngle = 0;
        VehicleStandardInput.gaz = 0;
        VehicleStandardInput.fren = 0;
        VehicleStandardInput.elFreni = 0;
        Control.SetActive(false);
    }

    public void Menu()
    {
        SceneManager.LoadScene(0);
    }

    public void LevelSelect()
    {
        SceneManager.LoadScene(2);
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void NextLevel()
    {
        if (Level_Park.selectedLeveL_park == 39) SceneManager.LoadScene(0);
        else { Level_Park.selectedLeveL_park++; Restart(); }
    }
}

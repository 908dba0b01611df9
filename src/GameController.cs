/*
 * Sets up a driving scene around the car stored as selected, then serves that scene's UI events.
 * Start picks the car through SelectCar, which shows only it, applies its stored wheel and color
 * and caches its CarPartManager for the brake and signal events. Setup then hands the car to
 * whichever level controller the scene holds, points the EVP camera and vehicle manager at it, and
 * starts iTS traffic when a TSMainManager exists. Level results come back through
 * Event_LevelFinished, which pays the reward into GameStorage and may show an ad.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using EVP;
using UnityEngine.Events;

public class GameController : MonoBehaviour
{
    public GameValues _GameValues;

    public GameObject[] Cars;

    public int ActiveCarIndex = 0;
    public GameObject ActiveCarGameObject {
        get {
            return Cars[ActiveCarIndex];
        }
    }

    public GameStorage _GameStorage;
    public GameStorage GameStorage {
        get {
            // Created on first use and filled from PlayerPrefs with _GameValues defaults, so
            // _GameValues must be set before any access.
            if (_GameStorage == null) {
                _GameStorage = new GameStorage();
                _GameStorage.Load(_GameValues);
            }
            return _GameStorage;
        }
    }

    /// <summary>
    /// Set by SelectCar; the brake and signal events read it, so they need SelectCar to have run.
    /// </summary>
    private CarPartManager ActiveCarPartManager;
    private Coroutine _Sinyaller;
    /// <summary>
    /// Which side is blinking; a second press on the same side goes back to NONE.
    /// </summary>
    private AktifSinyal _AktifSinyal = AktifSinyal.NONE;

    public Image[] SolSinyalResimleri;
    public Image[] SagSinyalResimleri;

    [Header("UI Money")]
    public Text MoneyCareer;
    public Text MoneyCheckpoint;
    public Text MoneyPark;

    [Header("EVP")]
    public VehicleManager _VehicleManager;
    public VehicleCameraController _VehicleCameraController;
    
    [Header("iTS")]
    public TSTrafficSpawner _TSTrafficSpawner;

    [Header("UI")]
    public float SinyalFlickTime = 1.0f;
    public Color SinyalButonDefaultColor = Color.grey;
    public Color SinyalButonActiveColor = Color.green;

    void Start()
    {
      ActiveCarIndex = GameStorage.SelectedCar;
      Debug.Log("Active Car: " + ActiveCarIndex);
      SelectCar(ActiveCarIndex);

      Debug.Log("TalterixCodeFix");
      TalterixCodeFix();

      Debug.Log("EVPFix");
      EVPFix();

      iTSFix();
    }

    /// <summary>
    /// Attaches the active car to the scene's level controller, chosen by which one exists: a
    /// GameManager means a park level, otherwise an active Career_menu, otherwise a
    /// checkpoint_menu. Each branch sets the car's start pose, and the park and checkpoint branches
    /// also set the time limit from _GameValues.
    /// </summary>
    void TalterixCodeFix() {
        Transform carTransform = ActiveCarGameObject.transform;
        var levelSecimi = FindObjectOfType<level_secimi>();
        levelSecimi.car = ActiveCarGameObject;
        // The FindObjectOfType result is used directly, so the scene must contain a level_secimi.
        levelSecimi.AfterStart();

        Debug.Log("Level seçimi AfterStart");
        var gameManager = FindObjectOfType<GameManager>();
        if (gameManager != null) {
          Debug.Log("Level seçimi GameManager");
          gameManager.car = ActiveCarGameObject;
          // Runs only after car is assigned, because AfterStart reads the car's Rigidbody.
          gameManager.AfterStart();
          carTransform.position = Vector3.zero;
          carTransform.eulerAngles = Vector3.zero;

          // Set after AfterStart so it replaces the 90 second or DestroyPin default; an index of
          // -1, left by the main menu when no park level was chosen, fails the range check and
          // keeps that default.
          int parkLevel = Level_Park.selectedLeveL_park;
          if (parkLevel >= 0 && parkLevel < _GameValues.ParkBolumZamanlari.Length) {
            gameManager.SetTimer(_GameValues.ParkBolumZamanlari[parkLevel]);
          }

        } else {
          var careerMenu = FindObjectOfType<Career_menu>();
          // activeSelf is checked so an inactive career menu in the scene falls through to the
          // checkpoint branch.
          if (careerMenu != null && careerMenu.gameObject.activeSelf) {
            careerMenu.car = ActiveCarGameObject;
            careerMenu.AfterStart();

            var pos = FindObjectOfType<CarPosition>();
            if (pos != null) {
              carTransform.position = pos.carPos;
              carTransform.rotation = Quaternion.Euler(0, pos.rot, 0);
            }
          } else {
            var checkpointMenu = FindObjectOfType<checkpoint_menu>();
            if (checkpointMenu != null) {
              checkpointMenu.AfterStart();

              var checkpointLevel = FindObjectOfType<Checkpoint>();
              if (checkpointLevel != null) {
                carTransform.position = checkpointLevel.carPos.transform.position;
                carTransform.rotation = checkpointLevel.carPos.transform.rotation;
              }

              int checkpointIndex = Level_Cp.selectedLeveL_cp;
              if (checkpointIndex >= 0 && checkpointIndex < _GameValues.CheckPointBolumZamanlari.Length) {
                checkpointMenu.SetTimer(_GameValues.CheckPointBolumZamanlari[checkpointIndex]);
              }

            }
          }
        }
        Debug.Log("DONE Level seçimi AfterStart");
    }

    /// <summary>
    /// Points the EVP camera at the active car, with its attach target on the child named
    /// DriverFrontPos, then rebuilds the vehicle manager's list from Cars in the same order so
    /// defaultVehicle can be ActiveCarIndex. Init runs last, once the list and default are in
    /// place.
    /// </summary>
    public void EVPFix()
    {
        Debug.LogFormat("Default camera target: {0}", _VehicleCameraController.target);
        _VehicleCameraController.target = ActiveCarGameObject.transform;
        _VehicleCameraController.attachTo.attachTarget = ActiveCarGameObject.transform.Find("DriverFrontPos");
        Debug.LogFormat("After target set camera target: {0}", _VehicleCameraController.target);

        _VehicleManager.vehicles = new VehicleController[Cars.Length];
        for (int i = 0; i < Cars.Length; i++)
        {
            _VehicleManager.vehicles[i] = Cars[i].GetComponent<VehicleController>(); 
        }
        _VehicleManager.defaultVehicle = ActiveCarIndex;
        _VehicleManager.Init();

        Debug.LogFormat("After vehiclemanager init camera target: {0}", _VehicleCameraController.target);
    }

    /// <summary>
    /// The spawner gets the found manager even when it is null; without a TSMainManager the spawner
    /// object is switched off, otherwise it is switched on, enabled and initialized.
    /// </summary>
    public void iTSFix()
    {
        TSMainManager mainManager = FindObjectOfType<TSMainManager>();
        _TSTrafficSpawner.manager = mainManager;

        if (null == mainManager)
        {
            _TSTrafficSpawner.gameObject.SetActive(false);
        }
        else
        {
            _TSTrafficSpawner.gameObject.SetActive(true);
            _TSTrafficSpawner.enabled = true;
            _TSTrafficSpawner.InitializeMe();
        }
    }
    
    
    public void SelectNextCar()
    {
        SelectCar(ActiveCarIndex + 1);
    }

    public void SelectPreviousCar()
    {
        SelectCar(ActiveCarIndex - 1);
    }

    /// <summary>
    /// Wraps out-of-range indexes to the other end: with 3 cars, -1 becomes 2 and 3 becomes 0,
    /// which lets next and previous cycle. All cars are hidden first, and RefreshActiveCar then
    /// shows only the chosen one.
    /// </summary>
    public void SelectCar(int index)
    {
        if (index < 0)
        {
            index = Cars.Length - 1;
        }
        else if (index >= Cars.Length)
        {
            index = 0;
        }
        
        ActiveCarIndex = index;
        Debug.LogFormat("Selected Car Index: {0}", ActiveCarIndex);
        
        SetAllCarsActive(false);
        
        GameStorage.SelectedCar = ActiveCarIndex;
        RefreshActiveCar();
        
        ActiveCarPartManager = ActiveCarGameObject.GetComponent<CarPartManager>();
    }

    public void SetAllCarsActive(bool active)
    {
        foreach (GameObject go in Cars)
        {
            go.SetActive(active);
        }
    }

    /// <summary>
    /// Shows the car at ActiveCarIndex and applies its stored wheel index and color; a car without
    /// a CarPartManager is only shown.
    /// </summary>
    public void RefreshActiveCar()
    {
        GameObject activeCar = Cars[ActiveCarIndex];
        activeCar.SetActive(true);

        CarPartManager carPartManager = activeCar.GetComponent<CarPartManager>();
        if (null == carPartManager)
        {
            return;
        }

        // Teker Seçim
        int wheelSelected = GameStorage.GetWheelSelected(ActiveCarIndex);
        carPartManager.SelectWheel(wheelSelected);

        // Boyama Seçim
        Color color = GetCarColor(ActiveCarIndex);
        carPartManager.SetCarColor(color);
    }

    public Color GetCarColor(int index) {
        // A stored color wins; the car's entry in CarsDefaultColors is used when none is stored.
        return GameStorage.GetCarColor(index, _GameValues);
    }
    
    
    // -------------------
    // Events ------------
    // -------------------

    #region Game-Model
    public void Event_FreneBasildi()
    {
        ActiveCarPartManager.FreneBasiliyor();
    }

    public void Event_FrendenCekildi()
    {
        ActiveCarPartManager.FrendeBasilmiyor();
    }

    /// <summary>
    /// Every press first stops both sides, so at most one side blinks. From NONE or RIGHT a left
    /// press starts left blinking and lights the left buttons; from LEFT it leaves everything off.
    /// </summary>
    public void Event_SinyalSolToggle()
    {
        SinyalleriDurdur();
        if (_AktifSinyal == AktifSinyal.LEFT)
        {
            _AktifSinyal = AktifSinyal.NONE;
        }
        else
        {
            _AktifSinyal = AktifSinyal.LEFT;
            _Sinyaller = StartCoroutine(RoutineSinyalAnimasyon(ActiveCarPartManager.SolSinyalLambalari));
            SetColor(SolSinyalResimleri, SinyalButonActiveColor);
        }
    }

    public void Event_SinyalSagToggle()
    {
        SinyalleriDurdur();
        if (_AktifSinyal == AktifSinyal.RIGHT)
        {
            _AktifSinyal = AktifSinyal.NONE;
        }
        else
        {
            _AktifSinyal = AktifSinyal.RIGHT;
            _Sinyaller = StartCoroutine(RoutineSinyalAnimasyon(ActiveCarPartManager.SagSinyalLambalari));
            SetColor(SagSinyalResimleri, SinyalButonActiveColor);
        }
    }

    /// <summary>
    /// Stops the coroutine before resetting, so it cannot switch lamps back on, then turns off both
    /// sides and both button sets whichever was active.
    /// </summary>
    private void SinyalleriDurdur()
    {
        if (null != _Sinyaller)
        {
            StopCoroutine(_Sinyaller);
        }
        SetActive(ActiveCarPartManager.SolSinyalLambalari, false);
        SetActive(ActiveCarPartManager.SagSinyalLambalari, false);
        SetColor(SolSinyalResimleri, SinyalButonDefaultColor);
        SetColor(SagSinyalResimleri, SinyalButonDefaultColor);
    }

    private void SetActive(GameObject[] objects, bool active)
    {
        if (objects == null)
        {
            return;
        }

        foreach (GameObject go in objects)
        {
            if (null == go)
            {
                continue;
            }
            go.SetActive(active);
        }
    }

    private void SetColor(Image[] objects, Color c)
    {
        if (objects == null)
        {
            return;
        }

        foreach (Image go in objects)
        {
            if (null == go)
            {
                continue;
            }
            go.color = c;
        }
    }

    /// <summary>
    /// Starts with all lamps off, then every SinyalFlickTime seconds flips each lamp, so with 1.0
    /// they are on one second and off the next. The loop only ends through StopCoroutine; a null
    /// array ends it at once.
    /// </summary>
    private IEnumerator RoutineSinyalAnimasyon(GameObject[] sinyaller)
    {
        if (sinyaller == null)
        {
            yield break;
        }
        SetActive(sinyaller, false);
        var wait = new WaitForSeconds(SinyalFlickTime);
        while (true)
        {
            foreach (GameObject go in sinyaller)
            {
                if (null == go)
                {
                    continue;
                }
                go.SetActive(!go.activeSelf);
            }
            yield return wait;
        }
    }


    #endregion


    /// <summary>
    /// The price is taken before the finish count is raised, so the first finish pays the level's
    /// Max and later ones its Min. The money is saved at once, the price is shown in the money text
    /// for that level type, and an ad may follow.
    /// </summary>
    public void Event_LevelFinished(LevelType type, int level)
    {
        int price = GetLevelPrice(type, level);
        IncreaseLevelFinished(type, level);

        GameStorage.Money += price;
        GameStorage.SaveCurrencies();

        Text moneyText = null;
        switch (type)
        {
            case LevelType.CAREER:
                moneyText = MoneyCareer;
                break;
            case LevelType.CHECKPOINT:
                moneyText = MoneyCheckpoint;
                break;
            case LevelType.PARK:
                moneyText = MoneyPark;
                break;
        }

        if (null != moneyText) {
            moneyText.text = price + string.Empty;
        }
        Event_TryToShowAd();
    }

    public bool IsLevelFinished(LevelType type, int level)
    {
        return GetLevelFinished(type, level) > 0;
    }
    public void IncreaseLevelFinished(LevelType type, int level)
    {
        GameStorage.IncreaseLevelFinished(type, level);
    }
    public int GetLevelFinished(LevelType type, int level)
    {
        return GameStorage.GetLevelFinished(type, level);
    }

    /// <summary>
    /// Returns 0 for an unknown type or an index outside the reward array, such as -1; otherwise
    /// Max before the first finish and Min after.
    /// </summary>
    public int GetLevelPrice(LevelType type, int level)
    {
        var arr = GetOdulArray(type);
        if (arr == null) {
            return 0;
        }

        if (level < 0 || level >= arr.Length)
        {
            return 0;
        }

        if (IsLevelFinished(type, level))
        {
            return arr[level].Min;
        }
        else
        {
            return arr[level].Max;
        }
    }

    public OdulParaMiktar[] GetOdulArray(LevelType type)
    {
        switch (type)
        {
            case LevelType.CAREER:
                return _GameValues.CareerOdulPara;
            case LevelType.CHECKPOINT:
                return _GameValues.CheckpointOdulPara;
            case LevelType.PARK:
                return _GameValues.ParkOdulPara;
        }
        return null;
    }

    /// <summary>
    /// This and Event_Click_Repair act on the active car only and do nothing when it lacks the
    /// needed component.
    /// </summary>
    public void Event_Click_Reset()
    {
        var car = ActiveCarGameObject;
        if (null == car)
        {
            return;
        }
        var controller = car.GetComponent<VehicleController>();
        if (null == controller)
        {
            return;
        }
        controller.ResetVehicle();
    }

    public void Event_Click_Repair()
    {
        var car = ActiveCarGameObject;
        if (null == car)
        {
            return;
        }
        var controller = car.GetComponent<VehicleDamage>();
        if (null == controller)
        {
            return;
        }
        controller.Repair();
    }

    public void Event_TryToShowAd() {
      TryToShowAd();
    }

    /// <summary>
    /// Static so any script can call it; returns quietly when the scene has no AdMobManager.
    /// </summary>
    public static void TryToShowAd() {
      AdMobManager admobManager = FindObjectOfType<AdMobManager>();
      if (null == admobManager) {
        return;
      }

      // Random.Range with ints excludes the upper bound, so rnd is 0 to 3 and the ad shows on one
      // call in four.
      int rnd = Random.Range(0, 4);
      if (rnd == 2) {
        admobManager.ShowFullPageAd();
      }
    }
}

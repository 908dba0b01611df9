/*
 * Drives the main menu garage: cycling through cars, previewing wheels and colors, and buying
 * cars, wheels and recolors with the money in GameStorage. Car selection wraps like
 * GameController's and shows only the chosen car with its stored wheel and color. Previews change
 * the car at once, while storage changes only when a save flag is passed or a purchase saves.
 * Start also clears the static level selections to -1, which the game scene's range checks then
 * skip.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    public GameValues _GameValues;

    public GameObject[] Cars;
    public GameObject[] WheelLocks;
    public GameObject[] WheelPriceTexts;

    public int ActiveCarIndex = 0;

    public GameStorage _GameStorage;
    public GameStorage GameStorage {
        get {
            if (_GameStorage == null) {
                _GameStorage = new GameStorage();
                _GameStorage.Load(_GameValues);
            }
            return _GameStorage;
        }
    }

    
    private void Start()
    {
        ActiveCarIndex = GameStorage.SelectedCar;
        SelectCar(ActiveCarIndex);

        Level_Cp.selectedLeveL_cp = -1;
        Level_Park.selectedLeveL_park = -1;
        Level_Career.selectedLeveL_career = -1;
        Menu.free = false;
    }

    public void SelectNextCar()
    {
        SelectCar(ActiveCarIndex + 1);
    }

    public void SelectPreviousCar()
    {
        SelectCar(ActiveCarIndex - 1);
    }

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
        
        SetAllCarsActive(false);
        
        GameStorage.SelectedCar = ActiveCarIndex;
        RefreshActiveCar();

        // Only an owned car is saved as the selection, so browsing a locked car does not change
        // what the game scene loads. Save also writes the current money.
        if (IsCarSold(ActiveCarIndex)) {
          GameStorage.Save();
        }
    }

    public void SetAllCarsActive(bool active)
    {
        foreach (GameObject go in Cars)
        {
            go.SetActive(active);
        }
    }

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
        return GameStorage.GetCarColor(index, _GameValues);
    }

    public void SetCarColor(int index, Color c, bool save = false)
    {
        // The preview goes to the car on show, while the saved color is keyed by index.
        GameObject activeCar = Cars[ActiveCarIndex];
        CarPartManager carPartManager = activeCar.GetComponent<CarPartManager>();
        if (null == carPartManager)
        {
            return;
        }
        carPartManager.SetCarColor(c);
        if (save)
            GameStorage.SetCarColor(index, c);
    }
    
    public void SelectWheel(int windex, bool save = false)
    {
        GameObject activeCar = Cars[ActiveCarIndex];
        CarPartManager carPartManager = activeCar.GetComponent<CarPartManager>();
        if (null == carPartManager)
        {
            return;
        }
        
        carPartManager.SelectWheel(windex);
        if (save)
            GameStorage.SetWheelSelected(ActiveCarIndex, windex);
    }
    
    /// <summary>
    /// For each slot i, the lock and price are shown only while wheel i of the current car is
    /// unowned, so slot 0 never shows them.
    /// </summary>
    public void RefreshWheelLock()
    {
        for (int i = 0; i < WheelLocks.Length; i++)
        {
            bool isSold = IsWheelSold(ActiveCarIndex, i);
            WheelLocks[i].SetActive(!isSold);
        }
        for (int i = 0; i < WheelPriceTexts.Length; i++)
        {
            bool isSold = IsWheelSold(ActiveCarIndex, i);
            WheelPriceTexts[i].SetActive(!isSold);
        }
    }

    /// <summary>
    /// Reloads the stored selection, money and control system and reapplies the stored wheel and
    /// color, dropping unsaved previews.
    /// </summary>
    public void ResetActiveCar()
    {
        GameStorage.Load(_GameValues);
        ActiveCarIndex = GameStorage.SelectedCar;
        SelectCar(ActiveCarIndex);
    }

    public bool IsCarSold(int index)
    {
        return GameStorage.IsCarSold(index);
    }

    public bool IsWheelSold(int carIndex, int index)
    {
        return GameStorage.IsWheelSold(carIndex, index);
    }

    public int GetCarPrice(int index)
    {
        return _GameValues.CarPrices[index];
    }

    public int GetWheelPrice(int carIndex, int index)
    {
        return _GameValues.WheelPrices[index];
    }

    public int GetMoney()
    {
        return GameStorage.Money;
    }

    public int GetDefaultMoney()
    {
        return _GameValues.DefaultMoney;
    }

    public bool CanBuyCar(int index)
    {
        int price = GetCarPrice(index);
        return price <= GetMoney();
    }

    public bool CanBuyWheel(int carIndex, int index)
    {
        int price = GetWheelPrice(carIndex, index);
        return price <= GetMoney();
    }

    /// <summary>
    /// No funds check happens here; CanBuyCar is that check. SelectCar then saves, since the car is
    /// now owned, which also stores the lowered money.
    /// </summary>
    public void BuyCar(int activeCarIndex)
    {
        int price = GetCarPrice(activeCarIndex);
        GameStorage.Money -= price;
        GameStorage.SetCarSold(activeCarIndex, true);
        SelectCar(activeCarIndex);
    }

    public void BuyWheel(int activeCarIndex, int selectedWheel)
    {
        int price = GetWheelPrice(activeCarIndex, selectedWheel);
        GameStorage.Money -= price;
        GameStorage.SetWheelSold(activeCarIndex, selectedWheel, true);
        GameStorage.Save();
    }

    public bool CanRecolorCar(int activeCarIndex)
    {
        int price = _GameValues.ChangeCarColorPrice;
        return price <= GetMoney();
    }

    /// <summary>
    /// Stores the color under activeCarIndex and saves; the preview on the car is not changed here.
    /// </summary>
    public void BuyCarColor(int activeCarIndex, Color c)
    {
        int price = _GameValues.ChangeCarColorPrice;
        GameStorage.Money -= price;
        GameStorage.SetCarColor(activeCarIndex, c);
        GameStorage.Save();
    }

    #region Events
    /// <summary>
    /// Adds the reward and saves it along with the selection and control system.
    /// </summary>
    public void Event_RewardVideo() {
        GameStorage.Money += _GameValues.RewardVideoMoney;
        GameStorage.Save();
    }
    #endregion
    
}

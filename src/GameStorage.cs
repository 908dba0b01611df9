/// <summary>
/// Keeps the player's progress in PlayerPrefs. Load fills the selected car, money and control
/// system from stored values or GameValues defaults, and Save or SaveCurrencies write them back.
/// Per-car and per-level data bypass these properties and go straight to PlayerPrefs on every get
/// and set.
/// </summary>
public class GameStorage
{
    public const string KEY_SELECTED_CAR = "gd_selected_car";
    public const string KEY_MONEY = "gd_money";
    public const string KEY_CONTROL_SYSTEM = "gd_control_system";
    public const string KEY_CAR_SOLD = "gd_car_sold_{0}";
    public const string KEY_WHEEL_SOLD = "gd_car_{0}_wheel_sold_{1}";
    public const string KEY_WHEEL_SELECTED = "gd_car_{0}_wheel_selected";
    public const string KEY_CAR_COLOR = "gd_car_{0}_color";
    /// <summary>
    /// The {0} and {1} slots take car, wheel or level indexes; level keys take the LevelType name,
    /// so park level 3 reads gd_level_PARK_3_finish_count.
    /// </summary>
    public const string KEY_LEVEL_FINISH_COUNT = "gd_level_{0}_{1}_finish_count";

    public int SelectedCar { get; set; }
    public int Money { get; set; }
    public ControlSystem ControlSystem { get; set; }
    
    public void Load(GameValues values)
    {
        SelectedCar = UnityEngine.PlayerPrefs.GetInt(KEY_SELECTED_CAR, values.DefaultCar);
        Money = UnityEngine.PlayerPrefs.GetInt(KEY_MONEY, values.DefaultMoney);
        ControlSystem = (ControlSystem)UnityEngine.PlayerPrefs.GetInt(KEY_CONTROL_SYSTEM, (int)values.DefaultControlSystem);
    }

    public void Save()
    {
        UnityEngine.PlayerPrefs.SetInt(KEY_SELECTED_CAR, SelectedCar);
        UnityEngine.PlayerPrefs.SetInt(KEY_MONEY, Money);
        UnityEngine.PlayerPrefs.SetInt(KEY_CONTROL_SYSTEM, (int)ControlSystem);
    }

    /// <summary>
    /// Writes only the money, leaving the selected car and control system as stored.
    /// </summary>
    public void SaveCurrencies()
    {
        UnityEngine.PlayerPrefs.SetInt(KEY_MONEY, Money);
    }

    public bool IsCarSold(int index)
    {
        // Car indexes 0 and 1 count as owned without a stored flag.
        if (index == 0 || index == 1)
        {
            return true;
        }
        return UnityEngine.PlayerPrefs.GetInt(string.Format(KEY_CAR_SOLD, index), 0) == 1;
    }

    public bool IsWheelSold(int carIndex, int index)
    {
        // Wheel index 0 is owned on every car.
        if (index == 0)
        {
            return true;
        }
        return UnityEngine.PlayerPrefs.GetInt(string.Format(KEY_WHEEL_SOLD, carIndex, index), 0) == 1;
    }

    public void SetCarSold(int index, bool isSold)
    {
        UnityEngine.PlayerPrefs.SetInt(string.Format(KEY_CAR_SOLD, index), isSold ? 1 : 0);
    }

    public void SetWheelSold(int carIndex, int index, bool isSold)
    {
        UnityEngine.PlayerPrefs.SetInt(string.Format(KEY_WHEEL_SOLD, carIndex, index), isSold ? 1 : 0);
    }

    public int GetWheelSelected(int carIndex)
    {
        return UnityEngine.PlayerPrefs.GetInt(string.Format(KEY_WHEEL_SELECTED, carIndex), 0);
    }

    public void SetWheelSelected(int carIndex, int index)
    {
        UnityEngine.PlayerPrefs.SetInt(string.Format(KEY_WHEEL_SELECTED, carIndex), index);
    }

    public UnityEngine.Color GetCarColor(int index, GameValues values)
    {
      // Colors go through ColorToUInt and are stored as an int by cast; reading casts back to uint
      // so the same bits return, and CarsDefaultColors[index] is the fallback when nothing is
      // stored.
      int def = (int)uGUIColorPicker.ColorPicker.ColorToUInt(values.CarsDefaultColors[index]);
        int value = UnityEngine.PlayerPrefs.GetInt(string.Format(KEY_CAR_COLOR, index), def);
        return uGUIColorPicker.ColorPicker.UIntToColor32((uint)value);
    }

    public void SetCarColor(int index, UnityEngine.Color c)
    {
        UnityEngine.PlayerPrefs.SetInt(string.Format(KEY_CAR_COLOR, index), (int)uGUIColorPicker.ColorPicker.ColorToUInt(c));
    }

    public void IncreaseLevelFinished(LevelType type, int level)
    {
        // Read then write: each call adds one, starting from 0 for a level never finished.
        int currentValue = GetLevelFinished(type, level);
        UnityEngine.PlayerPrefs.SetInt(string.Format(KEY_LEVEL_FINISH_COUNT, type, level), currentValue + 1);
    }

    public int GetLevelFinished(LevelType type, int level)
    {
        return UnityEngine.PlayerPrefs.GetInt(string.Format(KEY_LEVEL_FINISH_COUNT, type, level), 0);
    }
}

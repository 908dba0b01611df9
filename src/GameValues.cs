/*
 * Asset of game tuning values that a designer edits. It holds money rewards, car and wheel prices,
 * starting values for a new player, per-mode reward ranges and level times, and the car prefabs
 * and default colors. It is created from the Game/Game Values menu.
 */
using UnityEngine;

[System.Serializable]
public class OdulParaMiktar
{
    public int Max, Min;
}


[CreateAssetMenu(menuName = "Game/Game Values")]
public class GameValues : ScriptableObject
{
    /// <summary>
    /// MoneyPerLevel and MoneyPerLevelInFreeMode have no initializer, so they are 0 until set in
    /// the asset. Only RewardVideoMoney starts at 500.
    /// </summary>
    public int
        MoneyPerLevel,//Kelimenin tam anlamıyla "BIR LEVEL AÇMAK İÇİN VERİCEĞİMİZ PARA"
        MoneyPerLevelInFreeMode,
        RewardVideoMoney = 500;

    [Header("All Game Details")]
    public int[] CarPrices;
    public int[] WheelPrices;
    public int DefaultCar = 0;
    public int DefaultMoney;
    public int ChangeCarColorPrice;
    public ControlSystem DefaultControlSystem;
    public Vector2[] StarsTimeInPark;
    public GameObject[] CarPrefabs;
    public Color[] CarsDefaultColors;
    public OdulParaMiktar[] CareerOdulPara, CheckpointOdulPara, ParkOdulPara;
    public float[] ParkBolumZamanlari,CheckPointBolumZamanlari;
}

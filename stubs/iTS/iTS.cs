/*
 * Stand-in for the iTS traffic system asset, which is not rebuilt: no traffic is driven, only the
 * members the game's scripts call.
 */
using UnityEngine;

public class TSMainManager : MonoBehaviour
{
}

public class TSTrafficSpawner : MonoBehaviour
{
    public TSMainManager manager;
    public bool initialized;

    public void InitializeMe()
    {
        initialized = manager != null;
    }
}

public class TSTrafficAI : MonoBehaviour
{
    public delegate void OnUpdateAIDelegate(float steering, float brake, float throttle, bool isUpSideDown);
    public delegate void UpdateCarSpeedDelegate(out float speed);

    public OnUpdateAIDelegate OnUpdateAI;
    public UpdateCarSpeedDelegate UpdateCarSpeed;
}

public class TSSimpleCar_Wheel : MonoBehaviour
{
    public float compression;
    public float AntiRollBarForce;
}

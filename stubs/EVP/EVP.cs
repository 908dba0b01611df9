/*
 * Stand-in for the Edy's Vehicle Physics asset (EVP), which is not rebuilt: no physics, only the
 * members the game's scripts call.
 */
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        /// <summary>Stops the car and sets it upright, keeping its heading.</summary>
        public void ResetVehicle()
        {
            Rigidbody body = GetComponent<Rigidbody>();
            if (body != null)
                body.velocity = Vector3.zero;
            transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        }
    }

    public class VehicleDamage : MonoBehaviour
    {
        public float damage;

        public void Repair()
        {
            damage = 0;
        }
    }

    public class VehicleManager : MonoBehaviour
    {
        public VehicleController[] vehicles;
        public int defaultVehicle;

        /// <summary>Leaves only the default vehicle's controller enabled.</summary>
        public void Init()
        {
            for (int i = 0; i < vehicles.Length; i++)
                if (vehicles[i] != null)
                    vehicles[i].enabled = i == defaultVehicle;
        }
    }

    public class VehicleCameraController : MonoBehaviour
    {
        [System.Serializable]
        public class AttachTo
        {
            public Transform attachTarget;
        }

        public Transform target;
        public AttachTo attachTo = new AttachTo();
    }

    public class VehicleStandardInput : MonoBehaviour
    {
        public static float gaz, fren, brake, elFreni;
    }
}

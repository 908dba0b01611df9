/*
 * Sets the static gameOver flag when this object hits anything tagged engel or TrafficCar. This
 * does not happen while Menu.free is set. Start clears the flag for each new scene.
 */
using UnityEngine;

public class CollisionDetect : MonoBehaviour
{
    public static bool gameOver = false;

	void Start () {
        gameOver = false;
    }
	
    void OnCollisionEnter(Collision col)
    {
        if (!Menu.free)
        {
            if (col.gameObject.tag == "engel" || col.gameObject.tag == "TrafficCar")
            {
                gameOver = true;
                Debug.Log("Collided: " + col.gameObject.name, col.gameObject);
            }
        }
        
    }
}

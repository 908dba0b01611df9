/*
 * Removes this object as soon as an object tagged Player enters its trigger.
 */
using UnityEngine;

public class DestroyPin : MonoBehaviour
{
    public float timer;
    public static float timerStatic;
	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Player") {
			Destroy (gameObject);
		}
	}
}

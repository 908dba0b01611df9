/*
 * Finds the object named Car_0 in Awake. In Start it places that object at carPos, facing rot
 * degrees about Y.
 */
using UnityEngine;


public class CarPosition : MonoBehaviour 
{
	private GameObject car;

	public Vector3 carPos;

	public int rot;

	void Awake ()
	{

		car = GameObject.Find ("Car_0");
	}

	

	void Start ()
	{

		if (car != null) {

			car.transform.position = carPos;

			car.transform.rotation = Quaternion.Euler(0,rot,0);
		}

	}
}

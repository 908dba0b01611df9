/*
 * Moves one marker, the object tagged cp, along the positions in pt. Init puts the marker on pt[0]
 * and resets the static counters. NextPoint moves it to pt[point.point_number] and wraps to pt[0]
 * when that index reaches pt.Length.
 */
using UnityEngine;


public class Checkpoint : MonoBehaviour 
{

	

	public static int level;
	public static int time;

	private GameObject car;

	public GameObject carPos;
	public int levelTime = 90;
	public GameObject[] pt; // hareket eden arabanın temsil ettiği siyah alan sembolu
	public GameObject current_point;
	public static int cp_point ; // baktıgımız noktanın  posizyonun  indisi olacak
	public static int cp_total ; // point sayısı olacak
	
	
	void Awake ()
	{
		
	}
	

	public void Init()
	{
		

		current_point = GameObject.FindGameObjectWithTag("cp");
		current_point.transform.position = pt [0].transform.position;
		
		cp_point = 0;
		cp_total = pt.Length;

		if (car != null) {

			car.transform.position = carPos.transform.position;
			car.transform.rotation = carPos.transform.rotation;
		}
	}

	public void NextPoint()
	{ 
		if (point.point_number == pt.Length) 
		{
			current_point.transform.position=pt [0].transform.position;
			point.point_number = 0;
		}
		else
		{                
			current_point.transform.position=pt [point.point_number].transform.position;
		}

		// This counter grows on every call and is not reset on wrap, so it can go past cp_total.
		cp_point++;
	}
}

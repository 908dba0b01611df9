/*
 * Pushes carColor onto the first material of this object's renderer every frame, so runtime
 * changes to the colour show immediately.
 */
using UnityEngine;

public class CarColor : MonoBehaviour
{	
	public Color carColor;	
	private Renderer carRenderer;
	void Awake ()
	{

		carRenderer = gameObject.GetComponent<Renderer>();
	}

	void Update ()
	{
		carRenderer.transform.GetComponent<Renderer>().materials[0].color = carColor;
		
	}
}

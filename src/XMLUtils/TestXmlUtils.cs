/*
 * Test harness: parses a TextAsset as a CarCollection and logs the object, its array and the car
 * count.
 */
using UnityEngine;

namespace XMLUtils
{
	public class TestXmlUtils : MonoBehaviour 
	{
	    public TextAsset textAsset;

	    public void Start()
	    {
	        CarCollection cars = Converter.Deserialize<CarCollection>(textAsset.text);
            Debug.Log(string.Format("{0}: {1}: {2}", cars, cars.Car, cars.Car.Length));
	    }
	}
}

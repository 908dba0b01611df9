/*
 * Each physics step, pushes the two wheels in opposite directions in proportion to the difference
 * in their compression.
 */
using UnityEngine;

public class TSAntiRollBar : MonoBehaviour {
	public TSSimpleCar_Wheel wheel1;
	public TSSimpleCar_Wheel wheel2;
	
	public float coefficient = 6000;
	
	void FixedUpdate()
	{
		float forwardForce = (wheel1.compression - wheel2.compression) * coefficient;
		
		wheel1.AntiRollBarForce = forwardForce;
		wheel2.AntiRollBarForce = -forwardForce;
	}
}

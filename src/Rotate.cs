/*
 * Turns the object by rotAmount degrees every 0.05 seconds, about the z axis, or the y axis when
 * rotX is set; at the default of 1 this is 20 degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{
	public bool rotX;
	
	Transform trans;
	
	public float rotAmount = 1;
	
	void Start()
	{
		trans = transform;
		InvokeRepeating ("RotUpdate", 0.1f, 0.05f);
	}
	
	void RotUpdate () 
	{
		// Exact comparison: any timeScale other than 1, such as a pause at 0, stops the turning.
		if (Time.timeScale == 1)
		{
			if (rotX == false)
				trans.Rotate(0, 0, rotAmount);
			else
				trans.Rotate(0, rotAmount, 0);
		}		
	}
}

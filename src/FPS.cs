/*
 * Shows the average frame rate in this object's GUI text every updateInterval seconds, colored red
 * below 10, yellow below 30 and green otherwise.
 */
using UnityEngine;
	
public class FPS : MonoBehaviour
{
	private float accum = 0;
	private int frames= 0;
	private float timeleft= 0;
	public float updateInterval = 0.5F;
	
	void Start()
	{
		if( !(guiText) )
		{
		    enabled = false;
		    return;
		}
		timeleft = updateInterval;  
	}
	
	void Update()
	{
	    timeleft -= Time.deltaTime;
	    // Each frame adds its rate scaled by timeScale. With 0.02 s frames over 0.5 s, 25 frames
	    // add 50 each, which averages to 50.
	    accum += Time.timeScale/Time.deltaTime;
	    ++frames;
	
	    // Interval ended - update GUI text and start new interval
	    if( timeleft <= 0.0 )
	    {
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
	        guiText.text = format;
			if(fps < 10)
			{
				guiText.material.color = Color.red;
			}
			else if (fps < 30)
			{
				guiText.material.color = Color.yellow;
			}
			else
			{
				guiText.material.color = Color.green;
			}
	        timeleft = updateInterval;
	        accum = 0.0f;
	        frames = 0;
	    }
	}
}

/*
 * Reloads save data on start and destroys this object once the planet's thresholds are met: planet
 * 1 needs 75 overall waves or a best wave of 10, and planet 2 needs 150 or 16. Any other planetId
 * leaves the object in place.
 */
using UnityEngine;

public class UnlockTag : MonoBehaviour 
{
	public int planetId;
	
	void Start () 
	{
		Save.instance.Load ();
		
		if (planetId == 1)
		{
			if (Save.instance.GetOverallWaves() >= 75 || Save.instance.GetBestWave() >= 10)
			{
				Destroy(gameObject);
			}
		}
		else if (planetId == 2)
		{
			if (Save.instance.GetOverallWaves() >= 150 || Save.instance.GetBestWave() >= 16)
			{
				Destroy (gameObject);
			}
		}
	}
}

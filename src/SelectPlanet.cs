/*
 * Starts a game on the clicked or tapped planet while the start menu is in planet selection. Mouse
 * clicks and touch taps run the same check: planet 0 is always open, while planets 1 and 2 open
 * only once the saved overall or best wave count reaches its threshold, and a locked planet
 * ignores the input. On success the planet id goes into the shared attributes, time is unpaused,
 * the menu switches to its game state and the preloader scene loads.
 */
using UnityEngine;

public class SelectPlanet : MonoBehaviour {

	public int planetId;
	void OnMouseDown()
	{
		if(StartMenu.instance.inPlanetSelect)
		{
			if(planetId == 0)
			{
				Attributes.instance.planetId = 0;
				// Unpauses time, which the spawner's wave-end code sets to 0.
				Time.timeScale = 1.0f;
				StartMenu.instance.ChangeMenuState(StartMenu.MENUSTATE.GAME);
				Application.LoadLevel("Preloader");
			}
			else if(planetId == 1)
			{
				// Either test is enough, so 60 overall waves with a best wave of 12 still opens
				// this planet.
				if(Save.instance.GetOverallWaves() >= 75 || Save.instance.GetBestWave() >= 10)
				{
					Attributes.instance.planetId = 1;
					Time.timeScale = 1.0f;
					StartMenu.instance.ChangeMenuState(StartMenu.MENUSTATE.GAME);
					Application.LoadLevel("Preloader");
				}
			}
			 else if(planetId == 2)
			{
				if(Save.instance.GetOverallWaves() >= 150 || Save.instance.GetBestWave() >= 16)
				{
					Attributes.instance.planetId = 2;
					Time.timeScale = 1.0f;
					StartMenu.instance.ChangeMenuState(StartMenu.MENUSTATE.GAME);
					Application.LoadLevel("Preloader");
				}
			}
		}
	}

	void Update()
	{
		if(StartMenu.instance.inPlanetSelect)
		{
			foreach (Touch t in Input.touches) {
				if(t.phase == TouchPhase.Began)
				{
					// Only a new touch whose ray hits this planet's own collider first counts, so
					// a collider in front of the planet blocks the tap.
					Ray r = Camera.main.ScreenPointToRay(t.position);
					RaycastHit rch;
					if(Physics.Raycast(r,out rch))
					{
						if(rch.collider == this.collider)
						{
							if(planetId == 0)
							{
								Attributes.instance.planetId = 0;
								Time.timeScale = 1.0f;
								StartMenu.instance.ChangeMenuState(StartMenu.MENUSTATE.GAME);
								Application.LoadLevel("Preloader");
							}
							else if(planetId == 1)
							{
								if(Save.instance.GetOverallWaves() >= 75 || Save.instance.GetBestWave() >= 10)
								{
									Attributes.instance.planetId = 1;
									Time.timeScale = 1.0f;
									StartMenu.instance.ChangeMenuState(StartMenu.MENUSTATE.GAME);
									Application.LoadLevel("Preloader");
								}
							}
							else if(planetId == 2)
							{
								if(Save.instance.GetOverallWaves() >= 150 || Save.instance.GetBestWave() >= 16)
								{
									Attributes.instance.planetId = 2;
									Time.timeScale = 1.0f;
									StartMenu.instance.ChangeMenuState(StartMenu.MENUSTATE.GAME);
									Application.LoadLevel("Preloader");
								}
							}
						}
					}
				}
							
			}
		}
	}
}

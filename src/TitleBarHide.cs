/*
 * Once a second, starting one second in, hides its GUITexture in the PlanetSelect and Help scenes
 * and shows it in any other, so the change can lag a scene load by up to a second.
 */
using UnityEngine;

public class TitleBarHide : MonoBehaviour 
{	
	void Start () 
	{	
		InvokeRepeating ("SlowUpdate", 1f, 1.0f);
	}
	
	void SlowUpdate()
	{
		if (Application.loadedLevelName == "PlanetSelect" || Application.loadedLevelName == "Help")
		{
			guiTexture.enabled = false;
		}
		else
		{
			guiTexture.enabled = true;
		}
	}
}

/*
 * Keeps its object alive across scene loads, checking every 0.2 seconds and destroying it once the
 * Preloader scene is loaded.
 */
using UnityEngine;

public class PlanetMenuRot : MonoBehaviour 
{
	
	public bool isTitlebar;
	
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
		InvokeRepeating ("SlowUpdate", 1f, 0.2f);
	}
	
	void SlowUpdate()
	{
		if (Application.loadedLevelName == "Preloader")
			{
				Destroy(gameObject);
			}			
	}					
}

/*
 * Sets the atmosphere texture once, index 1 for planet 1 and index 0 otherwise, then removes this
 * script.
 */
using UnityEngine;

public class Atmosphere : MonoBehaviour {
	
	public Texture2D[] atmosphere;
	void Start () 
	{
		if(Attributes.instance.planetId == 1)
		{
			renderer.material.mainTexture = atmosphere[1];
		}
		else
		{
			renderer.material.mainTexture = atmosphere[0];
		}
		Destroy(this);
	}

}

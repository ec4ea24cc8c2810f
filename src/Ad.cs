/*
 * Requests a full-screen ad on start and hides this GUI texture after about 30 frames.
 */
using UnityEngine;

public class Ad : MonoBehaviour {
	
	private float timer;
	void Start () 
	{
		MobclixAndroid.requestAndDisplayFullScreenAd();
	}

	void Update () 
	{
		if(timer > 3)
		{
			guiTexture.enabled = false;
		}
		
		else 
		{
			timer += 0.1f;
		}
	}
}

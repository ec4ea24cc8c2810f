using UnityEngine;

public class CameraShake : MonoBehaviour {

	public AnimationClip cameraShake;
	// Update is called once per frame
	void Update () 
	{
		if(Player.instance.shakeCamera)
		{
			animation.clip = cameraShake;
			animation.Play();
			// The flag is cleared so the shake plays once for each request rather than restarting
			// every frame.
			Player.instance.shakeCamera = false;
		}
	}
}

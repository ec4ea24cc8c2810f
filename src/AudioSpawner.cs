using UnityEngine;

public class AudioSpawner : MonoBehaviour {
	public AudioClip AC;
	public bool loop;
	public bool threeDsound;
	float audioTime;
	
	void Start () {
		gameObject.AddComponent("AudioSource");
		if(!threeDsound)
		{
			audio.rolloffMode = AudioRolloffMode.Linear;
		}
		else
		{
			audio.rolloffMode = AudioRolloffMode.Logarithmic;
		}
		audio.volume = StartMenu.instance.effectsVolume;
		
		if (loop){ 
			audio.loop = true;
		}
		
		audio.clip = AC;
		audioTime = AC.length;
		audio.Play();
		
		// The object removes itself after one clip length, unless its clip loops.
		if (!loop)
			Destroy(gameObject, audioTime);
	}
}

/*
 * Plays a timed wave intro on its GUITexture, then flags that the wave may spawn. The sequence
 * runs once on start and again each time other code sets startWaveTextOver.
 */
using UnityEngine;
using System.Collections;

public class WaveText : MonoBehaviour 
{
	public Texture2D[] waveTextures;
	public bool startWaveTextOver;
	public static WaveText instance;
	public bool spawnWave;
	public AudioClip _audioClip;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start () 
	{
		StartCoroutine(UpdateWaveTextures());
	}
	
	void Update () 
	{
		//update wave text if wave ends
		if (startWaveTextOver)
		{
			// The flag is cleared in the same frame, so each setting starts exactly one run.
			StartCoroutine(UpdateWaveTextures());
			startWaveTextOver = false;
		}
	}
	
    IEnumerator UpdateWaveTextures()
    {
        // Timeline: blank for 1 second, the first texture for 3, then the next three for 1 second
        // each, hidden at 7 seconds; waveTextures must hold at least four entries.
        yield return new WaitForSeconds(1);
		guiTexture.enabled = true;
		guiTexture.texture = waveTextures[0];
        yield return new WaitForSeconds(3);
        guiTexture.texture = waveTextures[1];
        yield return new WaitForSeconds(1);
        guiTexture.texture = waveTextures[2];
        yield return new WaitForSeconds(1);
        guiTexture.texture = waveTextures[3];
       	yield return new WaitForSeconds(1);
		guiTexture.enabled = false;
		// Nothing in this class sets spawnWave back to false.
		spawnWave = true;
    }
}

/*
 * Shows an unlock notice: other code sets unlocked, and a once-per-second check, starting after 4
 * seconds, clears the flag and shows the texture for 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class AchivementUnlocked : MonoBehaviour {
	
	public static AchivementUnlocked instance;
	public bool unlocked;
	
	void Awake ()
	{
		instance = this;
	}
	void Start ()
	{
		InvokeRepeating("CheckIfInGame",4f,1f);	
	}
	
	public IEnumerator _AchivementUnlocked()
	{
		unlocked = false;
		guiTexture.enabled = true;
		yield return new WaitForSeconds(2f);
		guiTexture.enabled = false;
	}
	
	void CheckIfInGame ()
	{
		if(unlocked)
		{
			StartCoroutine(_AchivementUnlocked());	
		}
	}
}

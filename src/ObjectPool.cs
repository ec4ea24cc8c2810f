/*
 * Turns on the minimap camera, HUD, buttons and money object in stages after the scene starts,
 * then removes itself. DelayLoad waits one second, then 0.1 seconds between groups, so the money
 * object is active about 1.3 seconds in.
 */
using UnityEngine;
using System.Collections;

public class ObjectPool : MonoBehaviour 
{
	public GameObject miniMapCamera;
	public GameObject hud;
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject pauseButton;
	public GameObject money;
	
	void Start () 
	{
		StartCoroutine(DelayLoad());
	}
	
	IEnumerator DelayLoad()
	{
		yield return new WaitForSeconds(1);
		miniMapCamera.active = true;
		yield return new WaitForSeconds(0.1f);
		hud.active = true;
		yield return new WaitForSeconds(0.1f);
		leftButton.active = true;
		rightButton.active = true;
		pauseButton.active = true;
		yield return new WaitForSeconds(0.1f);
		money.active = true;
		yield return new WaitForSeconds(0.1f);
		// The helper has done its work once everything is active, so its own object is destroyed.
		Destroy(gameObject);
	}
}

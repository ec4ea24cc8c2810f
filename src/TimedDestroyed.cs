/*
 * Destroys its GameObject timeToDestory seconds of scaled game time after it starts.
 */
using UnityEngine;
using System.Collections;

public class TimedDestroyed : MonoBehaviour 
{
	public float timeToDestory;
	
	void Start()
	{
		StartCoroutine(DestroyTimer());
	}
	
	IEnumerator DestroyTimer()
	{
		yield return new WaitForSeconds(timeToDestory);
		Destroy(gameObject);
	}
}

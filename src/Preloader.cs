using UnityEngine;
using System.Collections;

/// <summary>
/// Loading screen between planet select and the game; moves on to the Game scene after a short
/// wait.
/// </summary>
public class Preloader : MonoBehaviour 
{
	public float seconds = 0.5f;

	IEnumerator Start () 
	{
		yield return new WaitForSeconds(seconds);
		Application.LoadLevel("Game");
	}
}

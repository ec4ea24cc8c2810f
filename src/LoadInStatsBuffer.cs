/*
 * Loads the TitleScreen scene as soon as this component starts.
 */
using UnityEngine;

public class LoadInStatsBuffer : MonoBehaviour 
{	
	void Start () 
	{
		Application.LoadLevel("TitleScreen");
	}
}

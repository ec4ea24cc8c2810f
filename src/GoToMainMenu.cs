using UnityEngine;
using System.Collections;

public class GoToMainMenu : MonoBehaviour {

	public float seconds;
	public GameObject explosion;
	public bool isFirstScene;

	// Use this for initialization
	IEnumerator Start () 
	{
		//trying to run garbage collector in unity
		System.GC.Collect();

		if(!isFirstScene)
		{
			Instantiate(explosion,new Vector3(0,0,0),Quaternion.identity);


			yield return new WaitForSeconds(seconds);
			Application.LoadLevel("NewStartMenu");
		}

		else
		{
			yield return new WaitForSeconds(1f);
			Application.LoadLevel("TitleScreen");
		}
	}
	

}

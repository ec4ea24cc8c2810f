/*
 * Sets its GUIText to the word Energy, one letter per line, so it reads vertically.
 */
using UnityEngine;

public class TextDrop : MonoBehaviour 
{	
	void Start () 
	{
		guiText.text = "E" + "\n" + "n" + "\n" + "e" + "\n" + "r" + "\n" + "g" + "\n" + "y";
	}
}

/*
 * Draws a scrollable list of achievement icons with their saved counts; rect and achRect hold
 * fractions of the screen, which are scaled by screen width and height on every GUI pass.
 */
using UnityEngine;

public class AchivementHolder : MonoBehaviour
{
	public Rect achRect;
	public Rect rect;
	public Texture2D[] textures;
	public Texture2D[] blanktTextures;
	
	public GUISkin skin;
	Vector2 scrollPos;
	public int[] listOfAchivements;
	public string[] nameOfAchivements;
	
	void Start ()
	{
		for(int i = 0; i < listOfAchivements.Length; i++)
		{
			listOfAchivements[i] = Achivements.instance.DisplayIntAchivementCount(nameOfAchivements[i]);
		}
	}

	void OnGUI ()
	{
		GUI.skin = skin;
		AchivementWindow();
	}
	void AchivementWindow ()
	{
		// Content height is one achRect row per texture, so with 5 textures, achRect.height 0.1
		// and a 600-pixel screen, the scroll content is 300 pixels tall.
		scrollPos = GUI.BeginScrollView(new Rect(rect.x*Screen.width,rect.y*Screen.height,rect.width*Screen.width*1.1f,rect.height*Screen.height),scrollPos,new Rect(0f,0f,rect.width*Screen.width,achRect.height*Screen.height*textures.Length)); 
		for(int i = 0; i < textures.Length; i++)
		{
			// The count label sits one icon width to the right of its icon, in the same row; row i
			// is offset down by i row heights.
			GUI.Label(new Rect(achRect.x*Screen.width + achRect.width*Screen.width, achRect.y*Screen.height+i*(achRect.height*Screen.height), achRect.width*Screen.width, achRect.height*Screen.height),"x" + listOfAchivements[i].ToString());
			if(listOfAchivements[i] == 0)
				GUI.Label(new Rect(achRect.x*Screen.width, achRect.y*Screen.height+i*(achRect.height*Screen.height), achRect.width*Screen.width, achRect.height*Screen.height),blanktTextures[i]);
			else
				GUI.Label(new Rect(achRect.x*Screen.width, achRect.y*Screen.height+i*(achRect.height*Screen.height), achRect.width*Screen.width, achRect.height*Screen.height),textures[i]);
		}
		GUI.EndScrollView();	
	}
}

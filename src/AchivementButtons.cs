/*
 * Drives one board button, pressed by mouse click or the first touch. Left and right step the
 * shared image index with wraparound, the image button redraws grey or colour every frame, and
 * return switches back to the start menu.
 */
using UnityEngine;

public class AchivementButtons : MonoBehaviour {
	
	public AchivementBoard.Button button;
	private AchivementBoard ab;
	
	void Start ()
	{
		ab = AchivementBoard.instance;
	}
		void ButtonRight ()
	{
		ab.imageIndex++;
		// Wraps past the last texture back to 0; with four textures, index 3 plus one becomes 0.
		if(ab.imageIndex > ab.greyTextures.Length-1)
			ab.imageIndex = 0;
	}
		
	void ButtonLeft ()
	{
		ab.imageIndex--;
		if(ab.imageIndex < 0)
			ab.imageIndex = ab.greyTextures.Length-1;
	}
	
	void UpdateImage ()
	{
		// A saved count of zero shows the grey texture; any nonzero count shows the colour one.
		if(ab.listOfAchivements[ab.imageIndex] == 0)
			guiTexture.texture = ab.greyTextures [ab.imageIndex];
		else
			guiTexture.texture = ab.colorTexture[ab.imageIndex];
	}
	
	void OnMouseDown ()
	{
		ButtonFunctions();	
	}
	void ButtonFunctions ()
	{
		if(button == AchivementBoard.Button.Right)
		{
			ButtonRight();	
		}
		else if(button == AchivementBoard.Button.Left)
		{
			ButtonLeft();		
		}
		else if(button == AchivementBoard.Button.Return)
		{
			StartMenu.instance.ChangeSubMenuState(StartMenu.SUBMENUSTATE.STARTMENU);
			Application.LoadLevel("NewStartMenu");
		}
	}
	void Update ()
	{
		if(button == AchivementBoard.Button.Image)
		{
			UpdateImage();
		}
		
		if(Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			
			if(touch.phase == TouchPhase.Began)
			{
				if(guiTexture.HitTest( touch.position))
				{
					ButtonFunctions();	
				}		
			}
		}
	}
}

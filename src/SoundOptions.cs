/*
 * Runs the sound choice screen. Left and Right step StartMenu's soundOption between 0 and 1
 * without wrapping, the Image button shows the choice and picks music (0) or effects (1), and
 * Return loads the options scene. A pick sets the sub menu back to STARTMENU and raises a flag
 * that StartMenu's Update turns into loading the matching scene.
 */
using UnityEngine;

public class SoundOptions : MonoBehaviour {

	
	public enum Direction{Left, Right, Image, Return};
	public Direction direction;
	public static SoundOptions instance;
	public Texture2D[] optionTextures;
	private StartMenu SM;

		
	void Awake () 
	{
		instance = this;
		SM = StartMenu.instance;
	}
	
	void OnMouseDown()
	{
		if(direction == Direction.Right)
		{
			// Clamped to 0 and 1: Right at 1 and Left at 0 do nothing.
			if(SM.soundOption < 1)
			{
				SM.soundOption++;
			}
		}
		else if(direction == Direction.Left)
		{
			if(SM.soundOption > 0)
			{
				SM.soundOption--;
			}
		}
		else if(direction == Direction.Return)
		{
			SM.ChangeSubMenuState (StartMenu.SUBMENUSTATE.STARTMENU);
			Application.LoadLevel("Options");
		}
		else if(direction == Direction.Image)
		{
			if(SM.soundOption == 1)
			{
				SM.ChangeSubMenuState (StartMenu.SUBMENUSTATE.STARTMENU);
				SM.effectPressed = true;
			}
			else if(SM.soundOption == 0)
			{
				SM.ChangeSubMenuState (StartMenu.SUBMENUSTATE.STARTMENU);
				SM.musicPressed = true;
			}
			
		}
		
		
	}
	
	void Update()
	{
		if(direction == Direction.Image)
		{
			// soundOption indexes optionTextures, so the array needs entries 0 and 1.
			gameObject.guiTexture.texture = optionTextures[SM.soundOption];
		}
		// An arrow hides itself at the end it cannot move past, so Left vanishes at 0 and Right at
		// 1.
		if(direction == Direction.Left && SM.soundOption == 0)
		{
			gameObject.guiTexture.enabled = false;
		}
		else if(direction == Direction.Left && SM.soundOption > 0)
		{
			gameObject.guiTexture.enabled = true;
		}
		if(direction == Direction.Right && SM.soundOption == 1)
		{
			gameObject.guiTexture.enabled = false;
		}
		else if(direction == Direction.Right && SM.soundOption < 1)
		{
			gameObject.guiTexture.enabled = true;
		}
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			
			if(touch.phase == TouchPhase.Began)
			{	
				// Touch presses repeat the click logic above for the first touch, in the frame it
				// begins.
				if(guiTexture.HitTest(touch.position))
				{	
					if(direction == Direction.Right)
					{
						if(SM.soundOption < 1)
						{
							SM.soundOption++;
						}
					}
					else if(direction == Direction.Left)
					{
						if(SM.soundOption > 0)
						{
							SM.soundOption--;
						}
					}
					else if(direction == Direction.Return)
					{
						SM.ChangeSubMenuState (StartMenu.SUBMENUSTATE.STARTMENU);
						Application.LoadLevel("Options");
					}
					else if(direction == Direction.Image)
					{
						if(SM.soundOption == 1)
						{
							SM.ChangeSubMenuState (StartMenu.SUBMENUSTATE.STARTMENU);
							SM.effectPressed = true;
						}
						else if(SM.soundOption == 0)
						{
							SM.ChangeSubMenuState (StartMenu.SUBMENUSTATE.STARTMENU);
							SM.musicPressed = true;
						}
			
					}
				
				}
			}
		}
	}
}

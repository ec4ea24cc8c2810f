/*
 * Handles the options screen buttons. FX and Music toggle StartMenu's effects or music volume
 * between 0 and 1 and swap this texture, while Return shrinks the button and loads the start menu
 * scene. Clicks go through OnMouseDown and first-touch presses through Update.
 */
using UnityEngine;

public class OptionSelection : MonoBehaviour {
	
	public enum Direction{FX, Music, Image, Return};
	public Direction direction;
	public static OptionSelection instance;
	public Texture2D[] optionTextures;
	private StartMenu SM;
	/// <summary>
	/// playAudio and playSFX start false, so the first press of each button mutes. They track
	/// presses on this object, not StartMenu's volume.
	/// </summary>
	private bool playAudio;
	private bool playSFX;
	
	void Awake () 
	{
		instance = this;
		SM = StartMenu.instance;
	}
	void OnMouseDown()
	{
		if(direction == Direction.Return)
		{
			StartMenu.instance.inPlanetSelect = false;
			StartMenu.instance.DecreaseSize(this.gameObject);
			SM.ChangeSubMenuState (StartMenu.SUBMENUSTATE.STARTMENU);
	 		Application.LoadLevel("NewStartMenu");
		}
		else if(direction == Direction.FX)
		{
			if(!playSFX)
			{
				SM.effectsVolume = 0f;
				SM.isSFXMuted = true;
				// Texture slot 0 shows the muted state and slot 1 the unmuted state.
				guiTexture.texture = optionTextures[0];
				playSFX = !playSFX;
			}
			else
			{
				SM.effectsVolume = 1; 
				SM.isSFXMuted = false;
				guiTexture.texture = optionTextures[1];
				playSFX = !playSFX;
			}
		}
		else if(direction == Direction.Music)
		{
			if(!playAudio)
			{
				SM.musicVolume = 0f;
				SM.isMusicMuted = true;
				guiTexture.texture = optionTextures[0];	
				playAudio = !playAudio;
			}
			else
			{
				SM.musicVolume = 1f;
				SM.isMusicMuted = false;
				guiTexture.texture = optionTextures[1];
				playAudio = !playAudio;
			}
		}
		
	}
	void Update()
	{
		
		// The texture is reset every frame from StartMenu's volume, so a volume changed elsewhere
		// still shows correctly. Any nonzero volume counts as unmuted.
		if(direction == Direction.FX)
		{
			if(SM.effectsVolume == 0)
			{
				guiTexture.texture = optionTextures[0];
			}
			else
			{
				guiTexture.texture = optionTextures[1];
			}
		}
		else if(direction == Direction.Music)
		{
			if(SM.musicVolume == 0)
			{
				guiTexture.texture = optionTextures[0];
			}
			else
			{
				guiTexture.texture = optionTextures[1];
			}
		}
		
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			
			if(touch.phase == TouchPhase.Began)
			{	
				// HitTest checks the touch against this GUI texture's screen rectangle, and only a
				// touch in its first frame counts.
				if(guiTexture.HitTest(touch.position))
				{	
					if(direction == Direction.Return)
					{
						StartMenu.instance.DecreaseSize(this.gameObject);
						SM.ChangeSubMenuState (StartMenu.SUBMENUSTATE.STARTMENU);
				 		Application.LoadLevel("NewStartMenu");
						SM.inPlanetSelect = false;
					}
					else if(direction == Direction.FX)
					{
						if(!playSFX)
						{
							SM.effectsVolume = 0f;
							guiTexture.texture = optionTextures[0];
							playSFX = !playSFX;
						}
						else
						{
							SM.effectsVolume = 1;  
							guiTexture.texture = optionTextures[1];
							playSFX = !playSFX;
						}
					}
					else if(direction == Direction.Music)
					{
						if(!playAudio)
						{
							SM.musicVolume = 0f;
							guiTexture.texture = optionTextures[0];	
							playAudio = !playAudio;
						}
						else
						{
							SM.musicVolume = 1f;
							guiTexture.texture = optionTextures[1];
							playAudio = !playAudio;
						}
					}
				
				}
			}
		}
	}
}

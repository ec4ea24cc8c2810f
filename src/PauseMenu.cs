/*
 * Runs the pause menu buttons. Left and Right cycle StartMenu's pauseTab through 0 to 3 with
 * wraparound, and the Image button acts on the tab: it resumes (0), toggles effects (1) or music
 * (2), or quits to the menu (3). Update shows the buttons only while time is stopped, the game is
 * not quitting or changing wave, and the player is alive. Clicks and first-touch presses repeat
 * the same actions in OnMouseDown and Update.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {

	
	public enum Direction{Right, Left, Image, Background};
	public Direction direction;
	public static PauseMenu instance;
	public Texture2D[] optionTextures;
	public Texture2D[] soundTextures;
	public Texture2D[] sfxTextures;
	private StartMenu SM;
	
	void Awake () 
	{
		instance = this;
		// Starts hidden, and Update turns it on once the game is paused.
		guiTexture.enabled = false;
		SM = StartMenu.instance;
	}
	void OnMouseDown()
	{
		if(direction == Direction.Left)
		{
			// Wraps both ways: Left from 0 goes to 3, and Right from 3 goes to 0.
			if(SM.pauseTab > 0)
			{
				SM.pauseTab--;
			}
			else
			{
				SM.pauseTab = 3;
			}
		}
		else if(direction == Direction.Right)
		{
			if(SM.pauseTab < 3)
			{
				SM.pauseTab++;
			}
			else
			{
				SM.pauseTab = 0;
			}
		}
		else if(direction == Direction.Image)
		{
			//Return back to game
			if(SM.pauseTab == 0)
			{
				Time.timeScale = 1.0f;
				StartMenu.instance.pausedPressed = true;
			}
			//Change SFX
			else if(SM.pauseTab == 1)
			{
				// Only volumes of exactly 0 or 1 toggle. Any other value, such as StartMenu's
				// initial 10, leaves the setting unchanged.
				if(SM.effectsVolume == 0)
				{
					SM.isSFXMuted = false;
					// Slot 1 of optionTextures is overwritten with the muted or unmuted effects
					// image so Update shows the current state.
					optionTextures[1] = sfxTextures[1];
					guiTexture.texture = optionTextures[1];
					SM.effectsVolume = 1f;
				}
				else if(SM.effectsVolume == 1)
				{
					optionTextures[1] = sfxTextures[0];
					guiTexture.texture = optionTextures[1];
					SM.isSFXMuted = true;
					SM.effectsVolume = 0f;
				}
			}
			//Change Sound
			else if(SM.pauseTab == 2)
			{
				if(SM.musicVolume == 0)
				{
					optionTextures[2] = soundTextures[1];
					guiTexture.texture = optionTextures[2];
					SM.isMusicMuted = false;
					SM.musicVolume = 1f;
				}
				else if(SM.musicVolume == 1)
				{
					optionTextures[2] = soundTextures[0];
					guiTexture.texture = optionTextures[2];
					SM.isMusicMuted = true;
					SM.musicVolume = 0f;
				}
			}
			//Exit to MainMenu
			else if(SM.pauseTab == 3)
			{                  
				Time.timeScale = 1.0f;
				// Quitting is signaled by zeroing the player's health and setting
				// quittingFromGame, which keeps these buttons hidden.
				Player.instance.health = 0f;
				SM.quittingFromGame = true;
			}
		}
	}	
	void Update()
	{
		// Quitting hides the button here, and neither branch below re-enables it while the flag
		// holds.
		if(SM.quittingFromGame == true)
		{
			guiTexture.enabled = false;
		}
		//Do pause menu if paused
		if(Time.timeScale == 0.0f && SM.quittingFromGame == false && Attributes.instance.changeWave == false && Player.instance.health > 0)
		{
			guiTexture.enabled = true;
			if(direction == Direction.Image)
			{
				guiTexture.enabled = true;
				// Slots 1 and 2 are refreshed from the mute flags each paused frame, so a mute set
				// elsewhere shows correctly when the tab is opened.
				if(SM.pauseTab == 1)
				{
					if(SM.isSFXMuted)
					{
						optionTextures[1] = sfxTextures[0];
					}
					else
					{
						optionTextures[1] = sfxTextures[1];
					}
				}
				else if(SM.pauseTab == 2)
				{
					if(SM.isMusicMuted)
					{
						optionTextures[2] = soundTextures[0];
					}
					else
					{
						optionTextures[2] = soundTextures[1];
					}
				}
				// pauseTab indexes optionTextures, so the array needs four entries and pauseTab
				// must stay in 0 to 3.
				guiTexture.texture = optionTextures[SM.pauseTab];
			
			}
			
		}
		else if(!SM.quittingFromGame)
		{
			guiTexture.enabled = false;	
		}
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			
			if(touch.phase == TouchPhase.Began)
			{	
				if(guiTexture.HitTest(touch.position))
				{	
					if(direction == Direction.Left)
					{
						if(SM.pauseTab > 0)
						{
							SM.pauseTab--;
						}
						else
						{
							SM.pauseTab = 3;
						}
					}
					else if(direction == Direction.Right)
					{
						if(SM.pauseTab < 3)
						{
							SM.pauseTab++;
						}
						else
						{
							SM.pauseTab = 0;
						}
					}
					else if(direction == Direction.Image)
					{
						//Return back to game
						if(SM.pauseTab == 0)
						{
							StartMenu.instance.pausedPressed = false;
							Time.timeScale = 1.0f;
						}
						//Change SFX
						else if(SM.pauseTab == 1)
						{
							if(SM.effectsVolume == 0)
							{
								SM.isSFXMuted = false;
								optionTextures[1] = sfxTextures[1];
								guiTexture.texture = optionTextures[1];
								SM.effectsVolume = 1f;
							}
							else if(SM.effectsVolume == 1)
							{
								optionTextures[1] = sfxTextures[0];
								SM.isSFXMuted = true;

								guiTexture.texture = optionTextures[1];
								SM.effectsVolume = 0f;
							}
						}
						//Change Sound
						else if(SM.pauseTab == 2)
						{
							if(SM.musicVolume == 0)
							{
								optionTextures[2] = soundTextures[1];
								guiTexture.texture = optionTextures[2];
								SM.isMusicMuted = false;
								SM.musicVolume = 1f;
							}
							else if(SM.musicVolume == 1)
							{
								optionTextures[2] = soundTextures[0];
								guiTexture.texture = optionTextures[2];
								SM.isMusicMuted = true;
								SM.musicVolume = 0f;
							}
						}
						//Exit to MainMenu
						else if(SM.pauseTab == 3)
						{                  
							Time.timeScale = 1.0f;
							Player.instance.health = 0f;
							SM.quittingFromGame = true;
						}
					}
				
				}
			}
		}
	}
}

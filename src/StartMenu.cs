/*
 * Holds the shared menu and settings state and turns it into scene changes. Other scripts set the
 * Pressed flags, tab indexes and volumes. While in the start menu, Update clears each raised flag
 * and loads its scene; in the game, it watches the paused state to show wave stats or move to game
 * over. It also owns a looping music source whose volume follows musicVolume each frame.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour {
	public static StartMenu instance;
	public Texture2D returnButton;
	public Texture2D shopButton;
	public Texture2D menuButton;
	public Texture2D nextInvasionButton;
	public Rect buttonRect;
	public Rect restartButtonRect;
	public Rect pauseButtonRect;
	public enum MENUSTATE{STARTMENU, GAME, GAMEOVER};
	public enum SUBMENUSTATE{OPTIONS, PAUSEMENU, STARTMENU, STORE, CHOOSEDIFFICULTY, NONE};
	private MENUSTATE menuState;
	private SUBMENUSTATE subMenuState;
	private Texture2D currentDifficultyButtonImage;
	private Texture2D menuReturnButtonImage;
	public float spacing = 0.3f; 
	public bool startButtonPressed;
	public bool difButtonPressed;
	public float currentDifficulty = 0.1f;
	public int _currentDifficulty = 1;
	public bool optionsPressed;
	public bool musicPressed;
	public bool effectPressed;
	public bool soundPressed;
	public bool creditsPressed;
	public bool highScorePressed;
	public bool achPressed;
	public bool instructionPressed;
	private string returnName = "Return";
	public int currentOption;
	public int soundOption;
	public float points;
	/// <summary>
	/// musicVolume feeds audio.volume each frame, and the toggles elsewhere set it to 0 or 1.
	/// </summary>
	public float musicVolume = 10;
	public float effectsVolume = 10;
	public int currentMusicVolume = 1;
	public int currentEffectsVolume = 1;
	public float shield;
	public float health = 10;
	public float overallMoneyMade;
	public float overallHits;
	public float overallMisses;
	public AudioClip mainMenuClip;
	public AudioClip pauseClip;
	public bool isMusicMuted;
	public bool isSFXMuted;
	private bool isPausedAudioRun;
	public bool invasionOverOptionPressed;
	/// <summary>
	/// Starts at 4 and is raised by one each time a wave ends through the between-wave menu.
	/// </summary>
	public int upgradeSpawnEnemies = 4;
	/// <summary>
	/// Pause menu tab, 0 to 3: resume, effects, music, exit.
	/// </summary>
	public int pauseTab;
	public bool quittingFromGame;
	/// <summary>
	/// Between-wave tab: 0 upgrade, 1 next wave, 3 main menu, and 2 for none shown.
	/// </summary>
	private int currentTab = 2;
	public bool pausedPressed;
	public float enemyDamage = 0.4f;
	public bool inPlanetSelect; 
	void Awake()
	{	
		// The music source is added at runtime, so audio below refers to it, and the main menu
		// clip starts looping at once.
		gameObject.AddComponent("AudioSource");
		audio.rolloffMode = AudioRolloffMode.Linear;
		audio.clip = mainMenuClip;
		audio.loop = true;
		audio.Play();
		menuReturnButtonImage = returnButton;
		menuState = MENUSTATE.STARTMENU;
		subMenuState = SUBMENUSTATE.STARTMENU;
		// instance is set last, so other scripts that read StartMenu.instance in their own Awake
		// depend on wake order.
		instance = this;		
	}
	void Update () 
	{
		audio.volume = musicVolume;
		//game state
		if(menuState == MENUSTATE.STARTMENU)
		{
			//if we are in the start menu
			if(subMenuState == SUBMENUSTATE.STARTMENU)
			{
				if(startButtonPressed)
				{
					// Each flag is cleared before acting, so one press loads its scene once.
					startButtonPressed = false;
					// Saved data is loaded before planet selection, as it is for high scores
					// below.
					Save.instance.Load ();
					
					Application.LoadLevel("PlanetSelect");
					inPlanetSelect = true;
				}
				if(difButtonPressed)
				{
					difButtonPressed = false;
					ChangeMenuState(MENUSTATE.GAME);
					Application.LoadLevel("Preloader");
				}
				if(optionsPressed)
				{
					optionsPressed = false;
					// Sub menus other than STARTMENU stop this block, so the screens opened here
					// must set it back, as the options and sound buttons do.
					ChangeSubMenuState (SUBMENUSTATE.NONE);
					Application.LoadLevel("Options");
				}
				if(musicPressed)
				{
					musicPressed = false;				
					ChangeSubMenuState (SUBMENUSTATE.NONE);
					Application.LoadLevel("Music");
				}
				if(effectPressed)
				{
					effectPressed = false;	
					ChangeSubMenuState (SUBMENUSTATE.NONE);
					Application.LoadLevel("Effects");
				}
				if(soundPressed)
				{
					soundPressed = false;
					ChangeSubMenuState (SUBMENUSTATE.NONE);
					Application.LoadLevel("Sound");
				}
				if(creditsPressed)
				{
					creditsPressed = false;
					ChangeSubMenuState (SUBMENUSTATE.NONE);
					Application.LoadLevel("Credits");
				}
				if(highScorePressed)
				{
					highScorePressed = false;
					Save.instance.Load ();
					ChangeSubMenuState (SUBMENUSTATE.NONE);
					Application.LoadLevel("HighScores");
				}
				if(achPressed)
				{
					achPressed = false;
					ChangeSubMenuState (SUBMENUSTATE.NONE);
					Application.LoadLevel("AchivementScene");
				}
				
				if(instructionPressed)
				{
					instructionPressed = false;
					ChangeSubMenuState (SUBMENUSTATE.NONE);
					Application.LoadLevel("Help");
				}
			}
		}
		
		else if(menuState == MENUSTATE.GAME)
		{
			//if we are not in the store
			if(subMenuState != SUBMENUSTATE.STORE)
			{
				// if the game is in pause
				if(Time.timeScale == 0)
				{
					// While paused, the wave's stats are shown once every enemy is dead, a wave
					// change is due and the player is alive. displayButtons stops repeats.
					if(SpawnMissles.instance.AllEnemiesDead() && SpawnMissles.instance.ChangeWave && Player.instance.health > 0 && !InvasionComplete.instance.displayButtons)
					{
						InvasionComplete.instance.enableTimer = true;
						InvasionComplete.instance.DisplayStats ();
					}
					else if(Player.instance.health <= 0)
					{
						menuState = MENUSTATE.GAMEOVER;
					}
				}
			}
			else if(subMenuState == SUBMENUSTATE.STORE)
			{
				// Time is held at 0 for every frame spent in the store.
				Time.timeScale = 0;
			}
		}
		else if(menuState == MENUSTATE.GAMEOVER)
		{
			// Game over restarts time, selects tab 3 so the between-wave image offers the main
			// menu, and enables InvasionComplete's timer each frame.
			Time.timeScale = 1.0f;
			currentTab = 3;
			InvasionComplete.instance.enableTimer = true;
		}
	}
	public void DecreaseSize(GameObject go)
	{
		// Shrinks the inset by 5%: a 100x50 inset at (20,10) becomes 95x47.5 at (19,9.5).
		float decreaseSize = 0.95f;
		float currentWidth = go.guiTexture.pixelInset.width;
		float currentHeight = go.guiTexture.pixelInset.height;
		float currentX = go.guiTexture.pixelInset.x;
		float currentY = go.guiTexture.pixelInset.y;
		
		currentWidth *= decreaseSize;
		currentHeight *= decreaseSize;
		currentX *= decreaseSize;
		currentY *= decreaseSize;

		go.guiTexture.pixelInset = new Rect(currentX, currentY, currentWidth, currentHeight);
	}
	public void IncreaseSize(GameObject go)
	{
		// Grows the inset by 5%, scaling both position and size, so it reverses DecreaseSize only
		// roughly.
		float increaseSize = 1.05f;
		float currentWidth = go.guiTexture.pixelInset.width;
		float currentHeight = go.guiTexture.pixelInset.height;
		float currentX = go.guiTexture.pixelInset.x;
		float currentY = go.guiTexture.pixelInset.y;
		
		currentWidth *= increaseSize;
		currentHeight *= increaseSize;
		currentX *= increaseSize;
		currentY *= increaseSize;
		
		
		go.guiTexture.pixelInset = new Rect(currentX, currentY, currentWidth, currentHeight);
	}
	/// <summary>
	/// Only assigns the state; Update does the work for the new state next frame.
	/// </summary>
	public void ChangeMenuState(MENUSTATE newState)
	{
		menuState = newState;
	}
	public void ChangeSubMenuState(SUBMENUSTATE newState)
	{
		subMenuState = newState;
	}
	public SUBMENUSTATE GetSubMenu()
	{
		return subMenuState;
	}
	public string ReturnName
	{
		get{return returnName;}
		set{returnName = value;}
	}
	public Texture2D MenuReturnButtonImage
	{
		get{return menuReturnButtonImage;}
		set{menuReturnButtonImage = value;}
	}
	public int CurrentTab
	{
		get{return currentTab;}
		set{currentTab = value;}
	}
	public float GetDifficultyLevel()
	{
		return currentDifficulty;
	}
	/// <summary>
	/// Destroys the whole object holding this menu, including its music source.
	/// </summary>
	public void DestoryThis()
	{
		Destroy (this.gameObject);
	}
	public Texture2D resetGameButton;
}

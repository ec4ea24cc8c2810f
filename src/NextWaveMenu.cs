/*
 * Drives the between-wave buttons. Left and Right switch StartMenu's CurrentTab between 0 and 1,
 * and the Image button acts on the current tab: it goes to the upgrade scene (0), starts the next
 * wave (1) or returns to the title screen (3). Mouse clicks and first-touch presses run the same
 * logic, written out in both OnMouseDown and Update, so a change must go into both. Each action
 * scores accuracy achievements from InvasionComplete, resets the round stats and sets timeScale
 * back to 1.
 */
using UnityEngine;

public class NextWaveMenu : MonoBehaviour {

	
	public enum Direction{Right, Left, Image};
	public Direction direction;
	public static NextWaveMenu instance;
	public Texture2D[] optionTextures;
	private StartMenu SM;
			
	void Awake () 
	{
		instance = this;
		// SM is taken in Awake, so StartMenu.instance must already be set when this object wakes.
		SM = StartMenu.instance;
	}
	void OnMouseDown()
	{
		// From any tab other than 1, Left lands on 1, and from any tab but 0, Right lands on 0. So
		// from tab 3, Left gives 1 and Right gives 0.
		if(direction == Direction.Left)
		{
			if(SM.CurrentTab == 1)
			{
				SM.CurrentTab--;
			}
			else
			{
				SM.CurrentTab = 1;
			}
		}
		else if(direction == Direction.Right)
		{
			if(SM.CurrentTab == 0)
			{
				SM.CurrentTab++;
			}
			else
			{
				SM.CurrentTab = 0;
			}
		}
		else if(direction == Direction.Image)
		{
			//upgrade
			if(SM.CurrentTab == 0)
			{
				// A round accuracy at or above the limit counts one more toward the round-accuracy
				// achievement before the stats are reset.
				if(InvasionComplete.instance.accuracy >= Achivements.instance.RoundAccLimit)
				{
					Achivements.instance.roundAccuracy ++;
					AchivementUnlocked.instance.unlocked = true;	
				}
				Achivements.instance.ResetStatsAchivements();
				// The statements after LoadLevel still run in this call, so the spawn count, stats
				// and tab are updated as well.
				Application.LoadLevel("Upgrade");
				SM.upgradeSpawnEnemies ++;
				InvasionComplete.instance.RestartStats();
				Time.timeScale = 1.0f;
				// Tab 2 is the idle tab, and Update stops setting the image texture while it
				// holds.
				StartMenu.instance.CurrentTab = 2;
			}
			//next wave
			else if(SM.CurrentTab == 1)
			{
				if(InvasionComplete.instance.accuracy >= Achivements.instance.RoundAccLimit)
				{
					Achivements.instance.roundAccuracy ++;
					AchivementUnlocked.instance.unlocked = true;	
				}
				
				Achivements.instance.ResetStatsAchivements();
				StartMenu.instance.CurrentTab = 2;
				WaveText.instance.startWaveTextOver = true;
				Attributes.instance.waveNumberString++;
				Attributes.instance.currentMisslesSpawned = 0;
				// Missiles per wave grow by 15% each wave, for example 20 becomes 23 and then
				// 26.45.
				Attributes.instance.misslesSpawnedPerWave *= 1.15f;
				Attributes.instance.changeWave = false;
				SM.MenuReturnButtonImage = SM.returnButton;
				InvasionComplete.instance.RestartStats();
				SM.upgradeSpawnEnemies ++;
				Time.timeScale = 1.0f;
			}
			//Main Menu
			else if(SM.CurrentTab == 3)
			{
				// Leaving to the title screen also checks overall accuracy and whether wave 15 or
				// later was completed, then saves achievements.
				if(InvasionComplete.instance.overallAccuracy >= Achivements.instance.TotalAccLimit)
				{
					Achivements.instance.totalAccuract ++;
					AchivementUnlocked.instance.unlocked = true;	
				}
				if(InvasionComplete.instance.lastCompleteWave >= 15)
				{
					Achivements.instance.wavesComplete ++;
					AchivementUnlocked.instance.unlocked = true;
				}
				Achivements.instance.ResetStatsAchivements();
				Achivements.instance.SaveAchivements();
				System.GC.Collect();
				// StartMenu's object is destroyed here, yet its fields are still set below, since
				// Unity destroys objects at the end of the frame.
				SM.DestoryThis();
				Time.timeScale = 1.0f;
				Resources.UnloadUnusedAssets();
				SM.quittingFromGame = false;
				SM.ChangeMenuState (StartMenu.MENUSTATE.STARTMENU);
				Application.LoadLevel("TitleScreen");
				
			}
		}
	}	
	void Update()
	{
		if(this.direction == Direction.Image && SM.CurrentTab != 2)
		{
			// Tabs 0, 1 and 3 index optionTextures directly, so it needs at least four entries.
			guiTexture.texture = optionTextures[SM.CurrentTab];
		}
		if (Input.touchCount > 0)
		{
			// A press counts only for the first touch, in the frame it begins, and inside this
			// texture's screen rectangle.
			Touch touch = Input.touches[0];
			
			if(touch.phase == TouchPhase.Began)
			{	
				if(guiTexture.HitTest(touch.position))
				{	
					if(direction == Direction.Left)
					{
						if(SM.CurrentTab == 1)
						{
							SM.CurrentTab--;
						}
						else
						{
							SM.CurrentTab = 1;
						}
					}
					else if(direction == Direction.Right)
					{
						if(SM.CurrentTab == 0)
						{
							SM.CurrentTab++;
						}
						else
						{
							SM.CurrentTab = 0;
						}
					}
					else if(direction == Direction.Image)
					{
						//upgrade
						if(SM.CurrentTab == 0)
						{
							if(InvasionComplete.instance.accuracy >= Achivements.instance.RoundAccLimit)
							{
								Achivements.instance.roundAccuracy ++;
								AchivementUnlocked.instance.unlocked = true;	
							}
							Achivements.instance.ResetStatsAchivements();
							Application.LoadLevel("Upgrade");
							SM.upgradeSpawnEnemies ++;
							InvasionComplete.instance.RestartStats();
							Time.timeScale = 1.0f;
							StartMenu.instance.CurrentTab = 2;
						}
						//next wave
						else if(SM.CurrentTab == 1)
						{
							if(InvasionComplete.instance.accuracy >= Achivements.instance.RoundAccLimit)
							{
								Achivements.instance.roundAccuracy ++;
								AchivementUnlocked.instance.unlocked = true;	
							}
							
							Achivements.instance.ResetStatsAchivements();
							StartMenu.instance.CurrentTab = 2;
							WaveText.instance.startWaveTextOver = true;
							Attributes.instance.waveNumberString++;
							Attributes.instance.currentMisslesSpawned = 0;
							Attributes.instance.misslesSpawnedPerWave *= 1.15f;
							Attributes.instance.changeWave = false;
							SM.MenuReturnButtonImage = SM.returnButton;
							InvasionComplete.instance.RestartStats();
							SM.upgradeSpawnEnemies ++;
							Time.timeScale = 1.0f;
						}
						//Main Menu
						else if(SM.CurrentTab == 3)
						{
							if(InvasionComplete.instance.overallAccuracy >= Achivements.instance.TotalAccLimit)
							{
								Achivements.instance.totalAccuract ++;
								AchivementUnlocked.instance.unlocked = true;	
							}
							if(InvasionComplete.instance.lastCompleteWave >= 15)
							{
								Achivements.instance.wavesComplete ++;
								AchivementUnlocked.instance.unlocked = true;
							}
							Achivements.instance.ResetStatsAchivements();
							Achivements.instance.SaveAchivements();
							System.GC.Collect();
							SM.DestoryThis();
							Time.timeScale = 1.0f;
							Resources.UnloadUnusedAssets();
							SM.quittingFromGame = false;
							SM.ChangeMenuState (StartMenu.MENUSTATE.STARTMENU);
							Application.LoadLevel("TitleScreen");
							
						}
					}
				}
			}
		}
	}
}

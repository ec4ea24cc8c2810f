/*
 * Runs a carousel main menu. Left and Right arrow objects step a shared index,
 * Attributes.instance.menuAmount, through the positions 0 to 5 and wrap at both ends. The Image
 * object shows difficultyTextures[menuAmount] every frame. When the Image is pressed, it looks up
 * listOfOptions[menuAmount] and sets the matching StartMenu flag. Mouse input goes through
 * OnMouseDown and touch input through Update, using the same logic.
 */
using UnityEngine;

public class NewStartMenu : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake by each object that carries this component, so whichever object wakes last
	/// is the one referenced.
	/// </summary>
	public static NewStartMenu instance;
	
	public MMOption direction;
	/// <summary>
	/// Read once in Awake, so StartMenu.instance must already be assigned by then for the flag
	/// writes below to reach it.
	/// </summary>
	private StartMenu SM;
	/// <summary>
	/// Indexed by menuAmount, so it needs at least six entries; the same holds for listOfOptions.
	/// </summary>
	public Texture2D[] difficultyTextures;
	
	public enum MMOption
	{
		Left,
		Right,
		Difficulty,
		Return,
		Start,
		Image,
		Options,
		Credits,
		HighScores,
		Achivements,
		Instructions
	}
	
	public MMOption[] listOfOptions;
	
	void Awake()
	{
		instance = this;
		
		SM = StartMenu.instance;
	}
	
	void OnMouseDown()
	{
		if (direction == MMOption.Right)
		{
			// With six positions, pressing Right at 5 wraps to 0, and pressing Left at 0 wraps to
			// 5.
			if (Attributes.instance.menuAmount < 5)
			{
				Attributes.instance.menuAmount++;
			}
			else
			{
				Attributes.instance.menuAmount = 0;
			}
		}
		else if (direction == MMOption.Left)
		{
			if (Attributes.instance.menuAmount > 0)
			{
				Attributes.instance.menuAmount--;
			}
			else
			{
				Attributes.instance.menuAmount = 5;
			}
		}
		else if (direction == MMOption.Image)
		{
			// Entries such as Left, Right, Difficulty, Return or Image match no branch, so
			// pressing the Image on them does nothing.
			if (listOfOptions[Attributes.instance.menuAmount] == MMOption.Start)
			{
				SM.startButtonPressed = true;
			}
			else if (listOfOptions[Attributes.instance.menuAmount] == MMOption.HighScores)
			{
				SM.highScorePressed = true;
			}
			else if (listOfOptions[Attributes.instance.menuAmount] == MMOption.Credits)
			{
				SM.creditsPressed = true;
			}
			else if (listOfOptions[Attributes.instance.menuAmount] == MMOption.Options)
			{
				SM.optionsPressed = true;
			}
			else if (listOfOptions[Attributes.instance.menuAmount] == MMOption.Achivements)
			{
				SM.achPressed = true;
			}
			else if (listOfOptions[Attributes.instance.menuAmount] == MMOption.Instructions)
			{
				SM.instructionPressed = true;
			}
		}
	}
	
	void Update () {
		
		
		if (direction == MMOption.Image)
		{
			// The picture shows the current option every frame, not only after a press.
			guiTexture.texture = difficultyTextures[Attributes.instance.menuAmount];
		}
		
		// As in the menu buttons, only the first touch counts, and only when it begins inside this
		// object's GUITexture.
		if(Input.touchCount > 0){
			Touch t = Input.touches[0];
			if(t.phase == TouchPhase.Began){
				if (guiTexture.HitTest(t.position))
				{
					if (direction == MMOption.Right)
					{
						if (Attributes.instance.menuAmount < 5)
						{
							Attributes.instance.menuAmount++;
						}
						else
						{
							Attributes.instance.menuAmount = 0;
						}
					}
					else if (direction == MMOption.Left)
					{
						if (Attributes.instance.menuAmount > 0)
						{
							Attributes.instance.menuAmount--;
						}
						else
						{
							Attributes.instance.menuAmount = 5;
						}
					}
					else if (direction == MMOption.Image)
					{
						guiTexture.texture = difficultyTextures[Attributes.instance.menuAmount];
						
						if (listOfOptions[Attributes.instance.menuAmount] == MMOption.Start)
						{
							SM.startButtonPressed = true;
						}
						else if (listOfOptions[Attributes.instance.menuAmount] == MMOption.HighScores)
						{
							SM.highScorePressed = true;
						}
						else if (listOfOptions[Attributes.instance.menuAmount] == MMOption.Credits)
						{
							SM.creditsPressed = true;
						}
						else if (listOfOptions[Attributes.instance.menuAmount] == MMOption.Options)
						{
							SM.optionsPressed = true;
						}
						else if (listOfOptions[Attributes.instance.menuAmount] == MMOption.Achivements)
						{
							SM.achPressed = true;
						}
						else if (listOfOptions[Attributes.instance.menuAmount] == MMOption.Instructions)
						{
							SM.instructionPressed = true;
						}
					}
				}
			}
		}
	}
}

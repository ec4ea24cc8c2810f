/*
 * Turns presses on main-menu buttons into flags on StartMenu.instance. First it asks StartMenu to
 * shrink the pressed button's object. Then it sets the one flag that matches mmButton. Mouse
 * clicks arrive through OnMouseDown and touches through Update, and both paths run the same
 * if/else chain. The Sound flag is set only by Sound; Music and Effects set no flag at all.
 */
using UnityEngine;

public class MenuButtons : MonoBehaviour {
	/// <summary>
	/// Chosen per button object in the inspector; it alone decides which StartMenu flag a press
	/// sets.
	/// </summary>
	public MMButton mmButton;
	public enum MMButton
	{
		Start,
		Difficulty,
		Options,
		Sound,
		Music,
		Effects,
		Credits,
		HighScore
	}
	
	/// <summary>
	/// Each press shrinks the button a little; Music and Effects do nothing beyond that.
	/// </summary>
	void OnMouseDown()
	{
		StartMenu.instance.DecreaseSize(gameObject);
		if (mmButton == MMButton.Start)
		{
			StartMenu.instance.startButtonPressed = true;
		}
		else if (mmButton == MMButton.Difficulty)
		{
			StartMenu.instance.difButtonPressed = true;
		}
		else if (mmButton == MMButton.Options)
		{
			StartMenu.instance.optionsPressed = true;
		}
		else if (mmButton == MMButton.Sound)
		{
			StartMenu.instance.soundPressed = true;
		}
		else if (mmButton == MMButton.Credits)
		{
			StartMenu.instance.creditsPressed = true;
		}
		else if (mmButton == MMButton.HighScore)
		{
			StartMenu.instance.highScorePressed = true;
		}
	}
	
	/// <summary>
	/// Reads only the first touch and only in its Began phase, so each tap counts once and a second
	/// finger is ignored.
	/// </summary>
	void Update () {
		if(Input.touchCount > 0){
			Touch t = Input.touches[0];
			if(t.phase == TouchPhase.Began){
				// The hit test uses this object's GUITexture, so a touch counts only inside that
				// button's screen rectangle.
				if (guiTexture.HitTest(t.position))
				{
					StartMenu.instance.DecreaseSize(gameObject);
					if (mmButton == MMButton.Start)
					{
						StartMenu.instance.startButtonPressed = true;
					}
					else if (mmButton == MMButton.Difficulty)
					{
						StartMenu.instance.difButtonPressed = true;
					}
					else if (mmButton == MMButton.Options)
					{
						StartMenu.instance.optionsPressed = true;
					}
					else if (mmButton == MMButton.Sound)
					{
						StartMenu.instance.soundPressed = true;
					}
					else if (mmButton == MMButton.Credits)
					{
						StartMenu.instance.creditsPressed = true;
					}
					else if (mmButton == MMButton.HighScore)
					{
						StartMenu.instance.highScorePressed = true;
					}
				}
			}
		}
	}
}

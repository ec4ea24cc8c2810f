/*
 * Holds the achievement board's shared state: at start it loads each named achievement's saved
 * count into the parallel count array, and it keeps the index of the image being shown.
 */
using UnityEngine;

public class AchivementBoard : MonoBehaviour
{
	public static AchivementBoard instance;
	public enum Button
	{
		Left,
		Right,
		Image,
		Return,
	}
	
	public Texture2D[] greyTextures;
	public Texture2D[] colorTexture;
	
	public int[] listOfAchivements;
	public string[] nameOfAchivements;
	
	public int imageIndex;
	
	void Awake ()
	{
		instance = this;
	}
	void Start ()
	{
		for(int i = 0; i < listOfAchivements.Length; i++)
		{
			listOfAchivements[i] = Achivements.instance.DisplayIntAchivementCount(nameOfAchivements[i]);
		}
	}
}

/*
 * A static handle lets other code swap the fire button texture by its index in changeFireButton.
 */
using UnityEngine;

public class ChangeFireButton : MonoBehaviour {
	public static ChangeFireButton instance;
	public Texture2D[] changeFireButton;
	void Awake() {
		instance = this;
	}
	public void FireButtonImage(int i) {
		guiTexture.texture = changeFireButton[i];
	}
}

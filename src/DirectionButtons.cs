using UnityEngine;

/// <summary>
/// Each button object holds one role; Left and Right feed player movement and Pause toggles
/// timeScale.
/// </summary>
public class DirectionButtons : MonoBehaviour {
	public static DirectionButtons instance;
	public enum DirectionButton {Left, Right, Pause}
	public DirectionButton direction; // needed to determine the script direction
	bool leftRot = false; // kinda like left and right buttons
	bool rightRot = false;
	public Texture2D pauseTexture;
	public Texture2D playTexture;
	void Awake() {
		instance = this;
	}
	void OnMouseDown() {
		// Mouse input is handled only on Windows player and editor builds; other platforms rely on
		// touches in Update.
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
			if (direction == DirectionButton.Left) { // if its the left button
				leftRot = true;
			}
			else if (direction == DirectionButton.Right) { // if its right button
				rightRot = true;
			}
			else if (direction == DirectionButton.Pause && SpawnMissles.instance.AllEnemiesDead() == false) {
				if (Time.timeScale == 0) { // if already paused
					guiTexture.texture = pauseTexture;
					Time.timeScale = 1;
				}
				else {
					guiTexture.texture = playTexture;
					Time.timeScale = 0;
				}
			}
		}
	}
	void OnMouseUp() {
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
			leftRot = false;
			rightRot = false;
		}
	}
	// Meant for Keyboard Controls
	void UpdateMovements() {
		// Consumes the pause flag set elsewhere and restores the pause icon.
		if (direction == DirectionButton.Pause && SpawnMissles.instance.AllEnemiesDead() == false && StartMenu.instance.pausedPressed == true) {
			StartMenu.instance.pausedPressed = false;
			if (direction == DirectionButton.Pause) {
				guiTexture.texture = pauseTexture;
			}
		}
		if (direction == DirectionButton.Left) { // left button
			if (leftRot == true) {
				Player.instance.PlayerMovementLeft();
			}
		}
		else if (direction == DirectionButton.Right) { // right button
			if (rightRot == true) {
				Player.instance.PlayerMovementRight();
			}
		}
	}
	void Update() {
		UpdateMovements();
		int touchCount = Input.touchCount;
		for (int i = 0; i < touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			// check if were pausing
			if (touch.phase == TouchPhase.Began) {
				// Only a touch that begins over this button toggles pause.
				if (guiTexture.HitTest(touch.position)) {
					if (direction == DirectionButton.Pause && SpawnMissles.instance.AllEnemiesDead() == false) { // if its the button and if its clicked once
						if (Time.timeScale == 0) { // if already paused
							guiTexture.texture = pauseTexture;
							Time.timeScale = 1;
						}
						else {
							guiTexture.texture = playTexture;
							Time.timeScale = 0;
						}
					}
				}
			}
			// Began and Stationary both hold movement on, so a press that moves off stationary
			// keeps its previous state.
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary) {
				if (guiTexture.HitTest(touch.position)) {
					if (direction == DirectionButton.Left) { // left button
						leftRot = true;
					}
					else if (direction == DirectionButton.Right) { // right button
						rightRot = true;
					}
				}
			}
			// then not moving
			if (touch.phase == TouchPhase.Ended && direction == DirectionButton.Left) { // left button
				leftRot = false;
			}
			else if (touch.phase == TouchPhase.Ended && direction == DirectionButton.Right) { // right button
				rightRot = false;
			}
		}
		// nothing pressed
		int activeTouches = 0;
		foreach(Touch touch in Input.touches) {
            if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) activeTouches++;
			// The check sits inside the loop, so the speed is only zeroed when the first touch has
			// ended or been cancelled; with no touches, it is never reset.
			if (activeTouches == 0) {
				Attributes.instance.playerMovementSpeed = 0;
			}
        }
	}
}

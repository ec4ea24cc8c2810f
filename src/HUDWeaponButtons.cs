/*
 * Drives the on-screen Fire and Bomb buttons from both touch and mouse input. The Fire button
 * keeps a private firing flag: a press sets it, a release clears it, and while it is set Update
 * calls Player.instance.Fire every frame. The Bomb button uses the shared
 * Attributes.instance.readyToFire as a cooldown. A press clears the flag and plays the bomb
 * particles, and the BombFired coroutine sets it again after three seconds.
 */
using UnityEngine;
using System.Collections;


public class HUDWeaponButtons : MonoBehaviour {
	public Button button;
	public bool isText;
	private bool firing = false;
	public bool readyToFire = true;
	public enum Button
	{
		Fire,
		Bomb
	}
	
	void Start() {
		// Resets the shared cooldown so the bomb is usable as soon as the scene starts.
		Attributes.instance.readyToFire = true;
	}
	
	void Update () {
		// Only the image variant changes its visibility, and it stays hidden while bomb ammo is
		// exactly zero.
		if (button == Button.Bomb && !isText)
		{
			if (Weapon.instance.BombAmmo == 0)
			{
				guiTexture.enabled = false;
			}
			else
			{
				guiTexture.enabled = true;
			}
		}
		
		if (firing && button == Button.Fire)
		{
			Player.instance.Fire();
		}
		
		
		int i = 0;
		// Every touch is checked, so one finger can hold Fire while another taps Bomb.
		while (i < Input.touchCount){
			Touch t = Input.GetTouch(i);
			if(t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved)
			{
				if (guiTexture.HitTest(t.position))
				{
					if (button == Button.Bomb)
					{
						if (Attributes.instance.readyToFire)
						{
							if (Player.instance.health > 0)
							{
								Attributes.instance.readyToFire = false;
								Player.instance.PlayParticleBomb();
								StartCoroutine(BombFired());
							}
						}
					}
					else if (button == Button.Fire && Player.instance.health > 0)
					{
						firing = true;
					}
				}
			}
			// Any touch that ends clears firing, even one that never hit this button, because no
			// hit test is made here.
			if (t.phase == TouchPhase.Ended && button == Button.Fire)
			{
				if (firing)
					firing = false;
			}
			i++;
		}
	}
	
	void OnMouseDown()
	{
		if (button == Button.Fire)
		{
			firing = true;
			Player.instance.Fire();	
		}
		else if (button == Button.Bomb)
		{
			if (Attributes.instance.readyToFire)
			{
				Attributes.instance.readyToFire = false;
				Player.instance.PlayParticleBomb();
				StartCoroutine(BombFired());
			}
		}
	}
	
	void OnMouseUp()
	{
		firing = false;
	}
	
	/// <summary>
	/// Since readyToFire lives on Attributes, this three-second wait also blocks every other Bomb
	/// button.
	/// </summary>
	IEnumerator BombFired()
	{
		yield return new WaitForSeconds(3f);
		Attributes.instance.readyToFire = true;
	}
}

/*
 * Polls the weapon's bomb ammo once a second and hides the text when none is left.
 */
using UnityEngine;

public class BombAmmoText : MonoBehaviour {
	void Start () {
		InvokeRepeating("CheckAmmo", 0, 1);
	}
	
	void CheckAmmo () {
		if (Weapon.instance.BombAmmo != 0) {
			// Any nonzero count shows the text, so a negative count would still be displayed.
			guiText.enabled = true;
			guiText.text = Weapon.instance.BombAmmo.ToString();
		}
		else {
			guiText.enabled = false;
		}
	}
}

using UnityEngine;

public class MoneyOnScreenColor : MonoBehaviour {
	public Color textColor;
	
	// Update is called once per frame
	void Update () {
		// Set every frame so the material keeps the chosen tint.
		guiText.material.color = textColor;
	}
}

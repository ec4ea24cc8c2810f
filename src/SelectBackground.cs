/*
 * Sets this renderer's texture to the background matching the chosen planet id.
 */
using UnityEngine;

public class SelectBackground : MonoBehaviour {
    public Texture2D[] backgrounds;
	// Use this for initialization
	void Start () {
        renderer.material.mainTexture = backgrounds[Attributes.instance.planetId];
	}
}

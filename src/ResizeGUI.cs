/*
 * Rescales a GUITexture's pixel inset once, at start, from a 480 by 320 layout to the current
 * screen size.
 */
using UnityEngine;

public class ResizeGUI : MonoBehaviour 
{
	public bool background;
	public bool minimap;
	float x;
    float y;
    float w;
    float h;
	public float minimapCameraBoarder = 0.20f;
	
    float sw = 480f;
    float sh = 320f;
 
    void Start () 
	{		
		x = guiTexture.pixelInset.x;
		y = guiTexture.pixelInset.y;
		w = guiTexture.pixelInset.width;
		h = guiTexture.pixelInset.height;
		
		if (background == false)
		{
		    // Converts the inset to fractions of 480 by 320 and then multiplies by the real
		    // screen; x 240 becomes 0.5, which is 512 on a 1024 pixel wide screen.
		    x /= sw;
		    y /= sh;
		    w /= sw;
		    h /= sh;
			if (minimap)
			{
				// A minimap is shrunk further to minimapCameraBoarder of that size, 20% by
				// default.
				x *= minimapCameraBoarder;
				y *= minimapCameraBoarder;
				w *= minimapCameraBoarder;
				h *= minimapCameraBoarder;
			}
		
		    guiTexture.pixelInset = new Rect (Screen.width * x, Screen.height * y, Screen.width * w, Screen.height * h);
		}
		else
		{
			// The background fills the whole screen, offset by half its size so it is centred on
			// the texture's position.
			x = Screen.width * 0.5f;
			y = Screen.height * 0.5f;
			w = Screen.width;
			h = Screen.height;
			guiTexture.pixelInset = new Rect (-x, -y, w, h);
		}
 	}
}

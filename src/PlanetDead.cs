/*
 * From one second in, checks player health every half second; at zero or below it stops checking,
 * reveals and animates itself, cuts shields by 7, then destroys itself once the clip ends.
 */
using UnityEngine;

public class PlanetDead : MonoBehaviour {

	// Use this for initialization
	void Start () {
        InvokeRepeating("CheckHealth", 1, 0.5f);
	
	}
	
    void CheckHealth()
    {
        if (Player.instance.health <= 0)
        {
            CancelInvoke("CheckHealth");
            renderer.enabled = true;
            animation.Play();
            HUD.instance.DecreaseShields(7);
            Destroy(gameObject, animation.clip.length);
        }
    }
}

/*
 * Shows the enemy point amount as a green dollar label that rises and fades each frame, then
 * destroys it after 1.1 seconds.
 */
using UnityEngine;

public class PlayMoney : MonoBehaviour {
    float yPos = 0.25f;
    float alpha = 1.0f;
	// Use this for initialization
	void Start () {
        GetComponent<GUIText>().text = "$" + Attributes.instance.enemyPointAmount.ToString();
        Destroy(gameObject, 1.1f);
	}
	
	// Update is called once per frame
	void Update () {
        Run();
	
	}
    void Run()
    {
        // Steps are per frame, not per second: at 60 fps the 1.1 s lifetime is about 66 frames,
        // which raises the label 0.33 and leaves alpha near 0.67.
        yPos += 0.005f;
        alpha -= 0.005f;
        GetComponent<GUIText>().transform.position = new Vector2(0.5f,yPos);
        GetComponent<GUIText>().material.color = new Color(0, 1, 0, alpha);
    }
}

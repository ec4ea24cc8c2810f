/*
 * Keeps a static instance whose shieldIsHit flag, once set, is taken on the next frame to start a
 * flicker of this renderer's alpha.
 */
using UnityEngine;
using System.Collections;

public class Shield : MonoBehaviour {
    public static Shield instance;
    public bool shieldIsHit;
	// Use this for initialization
    void Awake()
    {
        instance = this;
    }
    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.CompareTag("Missle"))
        {
        }
    }
	// Update is called once per frame
    void Update()
    {
        if (shieldIsHit)
        {
            // Clearing the flag first means one set starts exactly one flicker; a hit during a
            // running flicker starts a second one alongside it.
            shieldIsHit = false;
            StartCoroutine(ShieldHit());
        }
    }
    /// <summary>
    /// Alpha goes to 1, then steps 1, 0.8, 0.6 and back up 0.4, 0.6, 0.8 at 0.1 s apart, leaving
    /// the shield at 0.8 after about 0.7 s.
    /// </summary>
    IEnumerator ShieldHit()
    {
        gameObject.renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 1);
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < 3; i++)
        {
            gameObject.renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 1 - (i *0.2f));
            yield return new WaitForSeconds(0.1f);
        }
        for (int i = 0; i < 3; i++)
        {
            gameObject.renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, 0.4f + (i * 0.2f));
            yield return new WaitForSeconds(0.1f);
        }
    }
}

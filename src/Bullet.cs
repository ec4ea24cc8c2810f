using UnityEngine;

/// <summary>
/// The shared shot damage: HUD sets it for the current weapon and every enemy subtracts it when
/// hit.
/// </summary>
public class Bullet : MonoBehaviour {
	public static Bullet instance;
	public float bulletDamage = 3;

	void Awake()
	{
		instance = this;
	}
}

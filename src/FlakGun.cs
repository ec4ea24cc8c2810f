using UnityEngine;

/// <summary>
/// On the flak shell: an enemy that the shell hits asks it for its explosion.
/// </summary>
public class FlakGun : MonoBehaviour {
	public static FlakGun instance;
	public GameObject explosion;

	void Awake()
	{
		instance = this;
	}

	public void CreateExplosion()
	{
		Instantiate(explosion, transform.position, Quaternion.identity);
	}
}

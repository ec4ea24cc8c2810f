/*
 * Holds the tuning numbers for every ammo type in one MonoBehaviour, reachable through a static
 * instance that Awake sets. Each type has a set of energy, damage, fire rate and time values, and
 * some have ammo counts, all exposed through plain get/set properties. Start then selects the
 * single-shot type. ResetValues restores most of the tuning numbers, but several of its values
 * differ from the field initializers. That means a reset gives different starting numbers than a
 * fresh load.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake. If more than one Weapon exists, the one that wakes last is the one held.
    /// </summary>
    public static Weapon instance;

    /// <summary>
    /// Until Start runs, this holds the enum's default member, TRIPLE, because that member has
    /// value 0.
    /// </summary>
    private AMMOTYPE ammoType;

    /// <summary>
    /// Rewrites energy, damage, fire rate and time for each type, plus the bomb values. It does not
    /// touch currentAmmo, ammoType, or the triple, seeking, laser and energy-shot ammo counts.
    /// </summary>
    public void ResetValues()
    {
        singleEnergy = 0.08f;
        singleDamage = 3;
        singleFireRate = 0.5f;

        tripleEnergy = 0.1f;
        tripleDamage = 2;
        tripleFireRate = 0.8f;
        tripleTime = 30;

        seekingEnergy = 0.12f;
        seekingDamage = 2;
        seekingFireRate = 0.6f;
        seekingTime = 30;

        // bombAmmo is the only ammo count this method restores.
        bombEnergy = 0;
        bombAmmo = 3;

        laserEnergy = 0.12f;
        laserDamage = 4;
        laserFireRate = 0.8f;
        laserTime = 30;

        energyShotsFireRate = 0.1f;
        energyShotsEnergy = 0.01f;
        // Here 0.5 replaces the initializer's 0.8. Likewise single energy becomes 0.08 instead of
        // 0.07 and seeking fire rate becomes 0.6 instead of 0.7.
        energyShotsDamage = 0.5f;
        energyTime = 30;

        flakGunFireRate = 0.9f;
        flakGunEnergy = 0.12f;
        flakGunDamage = 3;
        flakGunTime = 30;
    }


    /// <summary>
    /// Has no initializer, so it starts at 0, the same value ResetValues writes.
    /// </summary>
    private float bombEnergy;

    /// <summary>
    /// Starts at 0 and is only changed through CurrentAmmo. No method here derives it from the
    /// per-type counts.
    /// </summary>
    private int currentAmmo;
  
    /// <summary>
    /// The counts and their Dropped counterparts are separate fields, and ResetValues changes
    /// neither.
    /// </summary>
    private int tripleAmmo = 15;
    private int tripleAmmoDropped = 15;
    private int seekingAmmo = 20;
    private int seekingAmmoDropped = 15;

    private int laserAmmo = 10;

    private int energyShotsAmmo = 10;

    /// <summary>
    /// These initial values apply only before any ResetValues call. Compare them with that method's
    /// numbers before changing either set.
    /// </summary>
    private float singleEnergy = 0.07f;
    private float singleDamage = 3;
    private float singleFireRate = 0.48f;

    private float tripleEnergy = 0.1f;
    private float tripleDamage = 2;
    private float tripleFireRate = 0.8f;
    private float tripleTime = 30;


    private float seekingEnergy = 0.08f;
    private float seekingDamage = 2;
    private float seekingFireRate = 0.7f;
    private float seekingTime = 30;

    private int bombAmmo = 3;

    private float laserEnergy = 0.12f;
    private float laserDamage = 4;
    private float laserFireRate = 0.8f;
    private float laserTime = 30;

    private float energyShotsFireRate = 0.1f;
    private float energyShotsEnergy = 0.01f;
    private float energyShotsDamage = 0.8f;
    private float energyTime = 30;

    private float flakGunFireRate = 0.9f;
    private float flakGunEnergy = 0.12f;
    private float flakGunDamage = 3f;
    private float flakGunTime = 30f;


    /// <summary>
    /// Every accessor below reads or writes its field directly, without clamping. Zero, negative or
    /// very large values are stored as given.
    /// </summary>
    public float FlakGunTime
    {
        get { return flakGunTime; }
        set { flakGunTime = value; }
    }

    public float FlakGunEnergy
    {
        get { return flakGunEnergy; }
        set { flakGunEnergy = value; }
    }

    public float FlakGunDamage
    {
        get { return flakGunDamage; }
        set { flakGunDamage = value; }
    }

    public float FlakGunFireRate
    {
        get { return flakGunFireRate; }
        set { flakGunFireRate = value; }
    }

    public float EnergyShotsFireRate
    {
        get { return energyShotsFireRate; }
        set { energyShotsFireRate = value; }
    }

    public float EnergyShotsEnergy
    {
        get { return energyShotsEnergy; }
        set { energyShotsEnergy = value; }
    }

    public float EnergyShotsDamage
    {
        get { return energyShotsDamage; }
        set { energyShotsDamage = value; }
    }

    public float EnergyTime
    {
        get { return energyTime; }
        set { energyTime = value; }
    }

    public int EnergyShotsAmmo
    {
        get { return energyShotsAmmo; }
        set { energyShotsAmmo = value; }
    }

    public float SingleEnergy
    {
        get { return singleEnergy; }
        set { singleEnergy = value; }
    }

    public float SingleDamage
    {
        get { return singleDamage; }
        set { singleDamage = value; }
    }

    public float SingleFireRate
    {
        get { return singleFireRate; }
        set { singleFireRate = value; }
    }

    public int TripleAmmo
    {
        get { return tripleAmmo; }
        set { tripleAmmo = value; }
    }

    public float TripleEnergy
    {
        get { return tripleEnergy; }
        set { tripleEnergy = value; }
    }

    public float TripleTime
    {
        get { return tripleTime; }
        set { tripleTime = value; }
    }

    public float TripleDamage
    {
        get { return tripleDamage; }
        set { tripleDamage = value; }
    }

    public int TripleAmmoDropped
    {
        get { return tripleAmmoDropped; }
        set { tripleAmmoDropped = value; }
    }

    public float TripleFireRate
    {
        get { return tripleFireRate; }
        set { tripleFireRate = value; }
    }

    public int SeekingAmmo
    {
        get { return seekingAmmo; }
        set { seekingAmmo = value; }
    }

    public float SeekingEnergy
    {
        get { return seekingEnergy; }
        set { seekingEnergy = value; }
    }

    public float SeekingTime
    {
        get { return seekingTime; }
        set { seekingTime = value; }
    }

    public float SeekingDamage
    {
        get { return seekingDamage; }
        set { seekingDamage = value; }
    }

    public int SeekingAmmoDropped
    {
        get { return seekingAmmoDropped; }
        set { seekingAmmoDropped = value; }
    }

    public float SeekingFireRate
    {
        get { return seekingFireRate; }
        set { seekingFireRate = value; }
    }

    public int BombAmmo
    {
        get { return bombAmmo; }
        set { bombAmmo = value; }
    }

    public float BombEnergy
    {
        get { return bombEnergy; }
        set { bombEnergy = value; }
    }

    public int LaserAmmo
    {
        get { return laserAmmo; }
        set { laserAmmo = value; }
    }

    public float LaserTime
    {
        get { return laserTime; }
        set { laserTime = value; }
    }

    public float LaserEnergy
    {
        get { return laserEnergy; }
        set { laserEnergy = value; }
    }

    public float LaserDamage
    {
        get { return laserDamage; }
        set { laserDamage = value; }
    }

    public float LaserFireRate
    {
        get { return laserFireRate; }
        set { laserFireRate = value; }
    }

    public int CurrentAmmo
    {
        get { return currentAmmo; }
        set { currentAmmo = value; }
    }

    /// <summary>
    /// Changing the type leaves currentAmmo as it was, because the two fields are not linked.
    /// </summary>
    public AMMOTYPE AmmoType
    {
        get { return ammoType; }
        set { ammoType = value; }
    }

	/// <summary>
	/// Runs before Start, so other scripts' Start methods can already use instance.
	/// </summary>
	private void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	private void Start () {
        //set single shot as default
        AmmoType = AMMOTYPE.SINGLE;
        // This equals the initializer value. It only matters if SingleDamage was changed between
        // Awake and Start.
        singleDamage = 3;

    }

    /// <summary>
    /// Members take values 0 to 7 in declared order, so TRIPLE is 0 and SINGLE is 5. Reordering
    /// them changes any stored numeric value.
    /// </summary>
    public enum AMMOTYPE
    {
        TRIPLE,
        SEEKING,
        BOMB,
        FLAME,
        LASER,
        SINGLE,
        ENERGY,
        FLAK
    }
}

/*
 * Drives the player's turret on the planet. Keyboard input in FixedUpdate turns it and fires. Fire
 * is also public for other input; it picks a weapon from Weapon.instance.AmmoType, spends HUD
 * energy and spawns projectiles aimed at the mouse. Health is shared through the static instance.
 * RemoveHealth and AddHealth show it in the planet texture and atmosphere alpha and check for game
 * over. Recharge, invoked every 0.1 s, regenerates health and starts the one-time DestoryPlanet
 * sequence at zero. Fire and movement use transforms cached in Start, so Start must run before
 * them.
 */
using UnityEngine;
using System.Collections;


public class Player : MonoBehaviour {
    public enum SHOOTINGTYPE {SINGLE, TRIPLE }

    //used for setting the player ship type.

    public SHOOTINGTYPE shootingType;


    //holds where the cursor was clicked at.
    public Vector3 mousePos;
    //the planet is destoryed.
    public GameObject mushroomCloud;
    //the location where bullets are being spawned at.
    public GameObject bulletSpawn;
    //not used.
    public GameObject bulletTarget;
   //the location where seeker missles are spawned.
    public GameObject seekerSpawn;

    //not used.
    public GameObject aimmer;
    //not used.
    public Texture2D tripleAimmer;
    //not used.
    public Texture2D singleAimmer;

    //the single shot bullets.
    public Rigidbody projectile;
    //the seeker missles.
    public Rigidbody seekerMissle;
    //the triple shot weapon.
    public Rigidbody muiltyShot;
    //the mine spawns.
    public GameObject mine;
    //the lazer bullets
    public Rigidbody lazer;
    //the trailing blue lights for the lazer.
    public TrailRenderer trialRender;
    //the auto fire bullets
    public Rigidbody flakGun;
    //the laser bullets shooting.
    public Rigidbody energyShot;
    //where the bomb is being spawned at.
    public GameObject particleBomb;
    //once the player becomes invunerable.
    public GameObject invunerableObject;
    //declares invunerability shields protection.
    private float invCounter = 0;
    //used to start the invunerability.
    public bool emitInvunerable;
    //how long the invunerability lasts.
    private float invTimer = 10;
    //stores the health variable.
    public float health = 10;
    //the fire rate of weapon.
    private float fireRate = 0.6f;
    //speed bullets fire.
    private float shootingSpeed = 0.1f;
    //the total bombs you can drop.
    private int bombsAvailable = 5;
    //the seek time of seeker missles.
    public float smoothTime = 0.3f;
    //player hit boarder alpha amount.
    private float boarderAlpha = 0.5f;



    //player instance.
    public static Player instance;

    //holds player rotation.
    private float zRotation;

    /// <summary>
    /// Set true on each accepted shot and cleared whenever Fire runs without Space held; read and
    /// written through IsShooting.
    /// </summary>
    private bool isShooting;
    /// <summary>
    /// Earliest Time.time at which the next shot may fire; Fire sets it to the current time plus
    /// fireRate.
    /// </summary>
    public float nextFireTime;

    private bool fireMissle;

    public GUISkin hudButtonSkin;
    public Rect leftButton;
    public Texture2D leftbutton;
    public Rect rightButton;
    public Texture2D rightbutton;
    public Rect fireButton;

    public GameObject bombAudio;
    public GameObject planetDeadAudio;

    public GameObject atmosphere;
    public GameObject planet;

    public Texture2D planetSix;
    public Texture2D[] planet1;
    public Texture2D[] planet2;
    public Texture2D[] planet3;
    public Texture2D[] planet4;
    public Texture2D[] planet5;

    bool fireingTemp;
    bool leftSpin;
    bool rightSpin;

    /// <summary>
    /// Lowered by fireRate on each shot and raised by one frame delta in UpdatePlanetImage while it
    /// is below fireRate.
    /// </summary>
    public float fireRateTimer = 0;
    /// <summary>
    /// Delay in seconds between the staggered follow-up rounds fired by StaggerShot.
    /// </summary>
    public float tripleShotTimer = 0;

    /// <summary>
    /// Extra spawn points; StaggerShot fires each follow-up round from one picked at random.
    /// </summary>
    public GameObject[] bulletSpawns;

    public AudioClip rapid;
    public AudioClip lazerAudio;
    public AudioClip singleAudio;

    /// <summary>
    /// Hit border that Start hides and BoarderHit shows and fades.
    /// </summary>
    public GUITexture playerHitBoarder;

    //player destorys planet on defeat.
    bool runMushroomOnce = false;
    //main camera.
    public GameObject cam;
    //camera rotation
    private GameObject camRot;
    //camera should shake.
    public bool shakeCamera;

    //location the bullets are spawning at.
    private Transform bulletTrans;
    //location of player.
    private Transform playerTrans;

    /// <summary>
    /// Runs before Start, so other scripts such as PlanetDead can reach Player.instance early;
    /// health starts from the menu's value, not from the field default.
    /// </summary>
    void Awake()
    {
        // The main camera is looked up here and overwrites whatever was assigned to cam.
        cam = Camera.main.gameObject;
        health = StartMenu.instance.health;
        instance = this;
    }
    void Start()
    {
        // Both transforms are cached here and used by Fire, movement and RotatePlanet, so those
        // depend on Start having run.
        bulletTrans = bulletSpawn.transform;
        playerTrans = transform;
        useGUILayout = false;
        playerHitBoarder.enabled = false;
        // Adds the AudioSource that the audio property then returns; every weapon sound shares it,
        // so each new clip cuts off the one playing.
        gameObject.AddComponent("AudioSource");
        // Linear rolloff makes the volume fall evenly with distance from the listener.
        audio.rolloffMode = AudioRolloffMode.Linear;
        UpdatePlanetImage();
        // Recharge ticks ten times a second from the start, the planet turns every half second
        // after one second, and the planet image refreshes every five seconds.
        InvokeRepeating("Recharge", 0, 0.1f);
        InvokeRepeating("RotatePlanet", 1, 0.5f);
        InvokeRepeating("UpdatePlanetImage",0,5);
    }
    void RotatePlanet()
    {
        // Adds 0.0001 degrees about z on each tick, on top of any angle set by movement.
        playerTrans.Rotate(0, 0, 0.0001f);
    }
    /// <summary>
    /// Puts health back to 10, sets the bomb count to zero and restarts the missile spawner's timer
    /// at 2.5.
    /// </summary>
    public void ResetValues()
    {
        health = 10;
        bombsAvailable = 0;
        SpawnMissles.instance.missleSpawnTimer = 2.5f;
    }
	// Update is called once per frame
	void FixedUpdate () {

        // platforms using keyboard input
        if ((Application.isEditor) ||
       (Application.platform == RuntimePlatform.WindowsPlayer) ||
       (Application.platform == RuntimePlatform.OSXEditor) ||
       (Application.platform == RuntimePlatform.OSXPlayer))
        {
            // Keyboard input is ignored once health reaches zero, so a dead player can neither
            // turn nor fire this way.
            if (health > 0)
            {
                PlayerMovement();
            }
        }
          else
        {
        }
    }
    void Update()
    {
        // Sampled every frame and read by Fire and StaggerShot to aim each projectile at the
        // moment it spawns.
        mousePos = Input.mousePosition;
        if (emitInvunerable)
            PlayInvunerable();

    }

    void OnTriggerEnter(Collider coll)
    {
        //removes health if player hit by missles.
        if (coll.tag == "PlayerMissle")
        {
            // Changes the field directly, so this hit skips the border flash, planet image update
            // and health check that RemoveHealth does; Recharge still catches a drop to zero.
            instance.health -= 0.75f;
        }
    }
	// Fire needed to be public for android to shoot with.
	public void Fire()  {
        //check that player is alive or that the player has the proper amount of energy to fire.
        if ((health > 0)&&(HUD.instance.ProgressBarDepletionRate <= HUD.instance.Progress))
        {
            // nextFireTime limits firing to one shot per fireRate seconds, 0.6 by default, and a
            // zero timeScale blocks firing while paused.
            if (Time.time > nextFireTime && Time.timeScale != 0) {
                //missed a bullet. count a miss for the final wave of the game.
                InvasionComplete.instance.misses++;

                //deal with the shooting rates.
                isShooting = true;
                // Example: a shot at Time.time 10.0 with fireRate 0.6 blocks further shots until
                // after 10.6.
                nextFireTime = Time.time+fireRate;
                
                // Works together with UpdatePlanetImage, which raises fireRateTimer back toward
                // fireRate one frame delta per call.
                fireRateTimer -= fireRate;

                // Volume is read from the menu setting on every shot, so a change takes effect on
                // the next shot.
                audio.volume = StartMenu.instance.effectsVolume;

                // weapon switch.

                // single ammo type.
                if (Weapon.instance.AmmoType == Weapon.AMMOTYPE.SINGLE && HUD.instance.ProgressBarDepletionRate <= HUD.instance.Progress)
                {
                    // Each branch repeats the energy check and, unless NoEnergyLost is set, spends
                    // one ProgressBarDepletionRate of HUD progress; single shots need no ammo
                    // count.
                    audio.clip = singleAudio;
                    audio.Play();

                    // NoEnergyLost lets a shot pass the energy check without spending any energy.
                    if (!HUD.instance.NoEnergyLost)
                    {
                        HUD.instance.Progress -= HUD.instance.ProgressBarDepletionRate;
                    }
                    // Spawned rotated 180 on y and z, then pointed at the cursor; the velocity
                    // comes from the player's up axis, not from the LookAt, so facing and flight
                    // direction can differ.
                    var clone = Instantiate(projectile, bulletTrans.position, Quaternion.Euler(new Vector3(0, 180, 180))) as Rigidbody;
                    clone.gameObject.transform.LookAt(Camera.main.ScreenToWorldPoint(mousePos));
                    clone.velocity = transform.TransformDirection(Vector3.up * 2);

                }
                // triple ammo type.
                else if (Weapon.instance.AmmoType == Weapon.AMMOTYPE.TRIPLE && Weapon.instance.TripleAmmo > 0 && HUD.instance.ProgressBarDepletionRate <= HUD.instance.Progress)
                {
                    if (!HUD.instance.NoEnergyLost)
                    {
                        HUD.instance.Progress -= HUD.instance.ProgressBarDepletionRate;
                    }

                   // The first multi-shot round leaves at once; StaggerShot adds the delayed
                   // follow-up rounds.
                   var clone = Instantiate(muiltyShot, bulletTrans.position, Quaternion.identity) as Rigidbody;
                    clone.gameObject.transform.LookAt(Camera.main.ScreenToWorldPoint(mousePos));
                    clone.velocity = transform.TransformDirection(Vector3.up * 2);

                    audio.clip = singleAudio;
                    audio.Play();
                   
                    //triple ammo has a slight delay in fire rate.
                    StartCoroutine(StaggerShot());
                }
                // seeker ammo type.
                else if (Weapon.instance.AmmoType == Weapon.AMMOTYPE.SEEKING && Weapon.instance.SeekingAmmo > 0 && HUD.instance.ProgressBarDepletionRate <= HUD.instance.Progress)
                {
               
                    // make sure that there is something to hit first!
                    GameObject[] missles = GameObject.FindGameObjectsWithTag("Missle");
                    GameObject[] asteroids = GameObject.FindGameObjectsWithTag("Asteroid");
                    GameObject[] items = GameObject.FindGameObjectsWithTag("Item");

                    // With no Missle, Asteroid or Item object in the scene, no missile spawns and
                    // no energy is spent, though the miss count and fire cooldown above were
                    // already applied.
                    if (missles.Length > 0 || asteroids.Length > 0 || items.Length > 0)
                    {
                        if (!HUD.instance.NoEnergyLost)
                        {
                            HUD.instance.Progress -= HUD.instance.ProgressBarDepletionRate;
                        }

                        // Seekers spawn from their own seekerSpawn point with a different rotation
                        // from the other projectiles.
                        var clone = Instantiate(seekerMissle, seekerSpawn.transform.position, Quaternion.Euler(new Vector3(0, 90, 180))) as Rigidbody;
                        clone.gameObject.transform.LookAt(Camera.main.ScreenToWorldPoint(mousePos));
                        clone.velocity = transform.TransformDirection(Vector3.up * 2);
                        
                    }

                }
                // car bomb ammo type.
                else if (Weapon.instance.AmmoType == Weapon.AMMOTYPE.BOMB && Weapon.instance.BombAmmo > 0 && HUD.instance.ProgressBarDepletionRate <= HUD.instance.Progress)
                {
                    // The bomb spends ammo rather than HUD energy; PlayParticleBomb checks the
                    // ammo and does the spawning.
                    PlayParticleBomb();
                    
                }
                // laser ammo type.
                else if (Weapon.instance.AmmoType == Weapon.AMMOTYPE.LASER && Weapon.instance.LaserAmmo > 0 && HUD.instance.ProgressBarDepletionRate <= HUD.instance.Progress)
                {
                    audio.clip = lazerAudio;
                    audio.Play();

                    if (!HUD.instance.NoEnergyLost)
                    {
                        HUD.instance.Progress -= HUD.instance.ProgressBarDepletionRate;
                    }
                    // An upgrade level above 1 widens the beam to 0.025 times the level, so level
                    // 3 gives 0.075 for the x scale and both trail widths. These writes go to the
                    // referenced prefab, so every later laser clone keeps that size.
                    if (UpgradeInfo.instance.upgradeValues[3] > 1)
                    {
                        lazer.transform.localScale = new Vector3(0.025f * UpgradeInfo.instance.upgradeValues[3], 0.01f, 0.01f);
                        trialRender.startWidth = 0.025f * UpgradeInfo.instance.upgradeValues[3];
                        trialRender.endWidth = 0.025f * UpgradeInfo.instance.upgradeValues[3];
                    }
                    var clone = Instantiate(lazer, bulletTrans.position, Quaternion.Euler(new Vector3(0, 180, 180))) as Rigidbody;
                    clone.gameObject.transform.LookAt(Camera.main.ScreenToWorldPoint(mousePos));
                    // Lasers fly at 15 along the player's up axis, against 6 for energy shots and
                    // 2 for single, triple, seeker and flak rounds.
                    clone.velocity = transform.TransformDirection(Vector3.up * 15);
                }
                // energy shot ammo type.
                else if (Weapon.instance.AmmoType == Weapon.AMMOTYPE.ENERGY && Weapon.instance.EnergyShotsAmmo > 0 && HUD.instance.ProgressBarDepletionRate <= HUD.instance.Progress)
                {
                    audio.clip = rapid;
                    audio.Play();

                    if (!HUD.instance.NoEnergyLost)
                    {
                        HUD.instance.Progress -= HUD.instance.ProgressBarDepletionRate;
                    }

                    var clone = Instantiate(energyShot, bulletTrans.position, Quaternion.Euler(new Vector3(0, 180, 180))) as Rigidbody;
                    clone.gameObject.transform.LookAt(Camera.main.ScreenToWorldPoint(mousePos));
                    clone.velocity = transform.TransformDirection(Vector3.up * 6);
                }
                // flak ammo type.
                else if (Weapon.instance.AmmoType == Weapon.AMMOTYPE.FLAK && HUD.instance.ProgressBarDepletionRate <= HUD.instance.Progress)
                {
                    if (!HUD.instance.NoEnergyLost)
                    {
                        HUD.instance.Progress -= HUD.instance.ProgressBarDepletionRate;
                    }
                    var clone = Instantiate(flakGun, bulletTrans.position, Quaternion.Euler(new Vector3(0, 180, 180))) as Rigidbody;
                    clone.gameObject.transform.LookAt(Camera.main.ScreenToWorldPoint(mousePos));
                    clone.velocity = transform.TransformDirection(Vector3.up * 2);
                }
            }
        }

        // Runs on every Fire call, even a throttled one, so IsShooting stays true only while Space
        // is held.
        if (!Input.GetKey(KeyCode.Space))
        {
            isShooting = false;
        }

    }
    /// <summary>
    /// Fires delayed follow-up multi-shot rounds from random bulletSpawns, tripleShotTimer apart.
    /// One round always follows. Each upgradeValues[1] threshold passed (above 1, 2, 3 and 4) adds
    /// one more, so level 5 or higher gives six rounds in all, counting the one from Fire.
    /// </summary>
    IEnumerator StaggerShot()
    {
        yield return new WaitForSeconds(tripleShotTimer);
        // Aimed at the cursor position when this round spawns, not where it was when Fire was
        // called.
        var clone2 = Instantiate(muiltyShot, bulletSpawns[GrabRandomBulletSpawn()].transform.position, Quaternion.identity) as Rigidbody;
        clone2.gameObject.transform.LookAt(Camera.main.ScreenToWorldPoint(mousePos));
        clone2.velocity = transform.TransformDirection(Vector3.up * 2);
        audio.clip = singleAudio;
        audio.Play();
        //upgrade states for upgrading ammo delay.
        if (UpgradeInfo.instance.upgradeValues[1] > 1)
        {
            yield return new WaitForSeconds(tripleShotTimer);
            var clone3 = Instantiate(muiltyShot, bulletSpawns[GrabRandomBulletSpawn()].transform.position, Quaternion.identity) as Rigidbody;
            clone3.gameObject.transform.LookAt(Camera.main.ScreenToWorldPoint(mousePos));
            clone3.velocity = transform.TransformDirection(Vector3.up * 2);
            audio.clip = singleAudio;
            audio.Play();
            // Rounds three through six each count a miss, as Fire does for the first round; the
            // second round does not.
            InvasionComplete.instance.misses++;
            if (UpgradeInfo.instance.upgradeValues[1] > 2)
            {
                yield return new WaitForSeconds(tripleShotTimer);
                var clone4 = Instantiate(muiltyShot, bulletSpawns[GrabRandomBulletSpawn()].transform.position, Quaternion.identity) as Rigidbody;
                clone4.gameObject.transform.LookAt(Camera.main.ScreenToWorldPoint(mousePos));
                clone4.velocity = transform.TransformDirection(Vector3.up * 2);
                audio.clip = singleAudio;
                audio.Play();
                InvasionComplete.instance.misses++;
                if (UpgradeInfo.instance.upgradeValues[1] > 3)
                {
                    yield return new WaitForSeconds(tripleShotTimer);
                    var clone5 = Instantiate(muiltyShot, bulletSpawns[GrabRandomBulletSpawn()].transform.position, Quaternion.identity) as Rigidbody;
                    clone5.gameObject.transform.LookAt(Camera.main.ScreenToWorldPoint(mousePos));
                    clone5.velocity = transform.TransformDirection(Vector3.up * 2);
                    audio.clip = singleAudio;
                    audio.Play();
                    InvasionComplete.instance.misses++;
                    if (UpgradeInfo.instance.upgradeValues[1] > 4)
                    {
                        yield return new WaitForSeconds(tripleShotTimer);
                        var clone6 = Instantiate(muiltyShot, bulletSpawns[GrabRandomBulletSpawn()].transform.position, Quaternion.identity) as Rigidbody;
                        clone6.gameObject.transform.LookAt(Camera.main.ScreenToWorldPoint(mousePos));
                        clone6.velocity = transform.TransformDirection(Vector3.up * 2);
                        audio.clip = singleAudio;
                        audio.Play();
                        InvasionComplete.instance.misses++;
                    }

                }
            }
        }
    }

    public bool IsShooting
    {
        get { return isShooting; }
        set { isShooting = value; }
    }

    /// <summary>
    /// A wins over D when both are held; with neither held, the shared speed drops to 0, so the
    /// next turn ramps up again from rest.
    /// </summary>
    void PlayerMovement()
    {
       
                
                if (Input.GetKey(KeyCode.A))
                {
                    PlayerMovementLeft();
                }
                else if (Input.GetKey(KeyCode.D))
                {
                    PlayerMovementRight();
                }
                else
                {
                    Attributes.instance.playerMovementSpeed = 0;
                }

            

                // fire one barrel
                if (Input.GetKey(KeyCode.Space) && health > 0)
                {
                    // Fire does its own cooldown and energy checks, so calling it on every fixed
                    // step while Space is held does not add extra shots.
                    Fire();
                }

    }
    
    /// <summary>
    /// Each call adds 0.2 to the shared speed up to a cap of 2, so a held key reaches full speed
    /// after about ten fixed steps. zRotation falls by the speed and the z angle is set to minus
    /// twice zRotation, so turning left raises the angle: at speed 2 it gains 4 degrees per step.
    /// </summary>
    public void PlayerMovementLeft()  {
        if (Time.timeScale != 0)
        {
            if (Attributes.instance.playerMovementSpeed < 2.0f)
            {
                Attributes.instance.playerMovementSpeed += 0.2f;
            }
            else
            {
                Attributes.instance.playerMovementSpeed = 2.0f;
            }
            zRotation += -Attributes.instance.playerMovementSpeed;
            playerTrans.eulerAngles = new Vector3(0, 0, -zRotation * 2);
        }
	}
    /// <summary>
    /// Mirrors PlayerMovementLeft: zRotation grows, so the z angle falls by twice the speed on each
    /// step.
    /// </summary>
    public void PlayerMovementRight()
    {
        if (Time.timeScale != 0)
        {
            if (Attributes.instance.playerMovementSpeed < 2.0f)
            {
                Attributes.instance.playerMovementSpeed += 0.2f;
            }
            else
            {
                Attributes.instance.playerMovementSpeed = 2.0f;
            }
            zRotation += Attributes.instance.playerMovementSpeed;
            playerTrans.eulerAngles = new Vector3(0, 0, -zRotation * 2);
        }
    }
  
    /// <summary>
    /// shootingSpeed stays 0.1, below the 3.0 cap, so this returns 0.6 times the frame delta and
    /// changes no field.
    /// </summary>
    public float ShootingSpeed()
    {
        float speed = shootingSpeed;
        float shootingMaxSpeed = 3.0f;

        speed = speed < shootingMaxSpeed ? speed + 0.5f : speed;

        return speed * Time.deltaTime;
    }

    public float FireRate
    {
        get { return fireRate; }
        set { fireRate = value; }
    }
	public float ZRotation
	{
		get {return zRotation;}
		set { zRotation = value;}
	}

    /// <summary>
    /// Used for damage that should show: starts the border flash, redraws the planet stage, then
    /// checks for game over or clamps to the maximum.
    /// </summary>
    public void RemoveHealth(float amount)
    {
        health -= amount;
        StartCoroutine(BoarderHit());
        UpdatePlanetImage();
        CheckHealth();
    }
    /// <summary>
    /// Healing can pass the maximum only until CheckHealth clamps it right after.
    /// </summary>
    public void AddHealth(float amount)
    {
        health += amount;
        UpdatePlanetImage();
        CheckHealth();
    }
    /// <summary>
    /// Maps health to one of five damage stages, indexing each texture array by
    /// Attributes.instance.planetId and fading the atmosphere. 9 and up gives planet1 at alpha 1; 7
    /// to under 9 gives planet2 at 0.6; 5 to under 7 gives planet3 at 0.4; 3 to under 5 gives
    /// planet4 at 0.2; above 0 to under 3 gives planet5 at 0. At zero or below nothing changes
    /// here, and DestoryPlanet sets planetSix instead.
    /// </summary>
    public void UpdatePlanetImage()
    {
        // Each call adds only one frame delta, and this runs every five seconds and on each health
        // change, so the timer climbs back slowly.
        if (fireRateTimer < fireRate)
        {
            fireRateTimer+=Time.deltaTime;
        }

        if (health >= 9)
        {
            planet.renderer.material.mainTexture = planet1[Attributes.instance.planetId];
            // Only alpha changes; the atmosphere keeps its current red, green and blue.
            atmosphere.renderer.material.color = new Color(atmosphere.renderer.material.color.r, atmosphere.renderer.material.color.g, atmosphere.renderer.material.color.b, 1);
        }
        else if (health < 9 && health >= 7)
        {
            planet.renderer.material.mainTexture = planet2[Attributes.instance.planetId];
            atmosphere.renderer.material.color = new Color(atmosphere.renderer.material.color.r, atmosphere.renderer.material.color.g, atmosphere.renderer.material.color.b, 0.6f);
        }
        else if (health < 7 && health >= 5)
        {
            planet.renderer.material.mainTexture = planet3[Attributes.instance.planetId];
            atmosphere.renderer.material.color = new Color(atmosphere.renderer.material.color.r, atmosphere.renderer.material.color.g, atmosphere.renderer.material.color.b, 0.4f);
        }
        else if (health < 5 && health >= 3)
        {
            planet.renderer.material.mainTexture = planet4[Attributes.instance.planetId];
            atmosphere.renderer.material.color = new Color(atmosphere.renderer.material.color.r, atmosphere.renderer.material.color.g, atmosphere.renderer.material.color.b, 0.2f);
        }
        else if (health < 3 && health > 0)
        {
            planet.renderer.material.mainTexture = planet5[Attributes.instance.planetId];
            atmosphere.renderer.material.color = new Color(atmosphere.renderer.material.color.r, atmosphere.renderer.material.color.g, atmosphere.renderer.material.color.b, 0);
        }
    }

    /// <summary>
    /// Shows the border at alpha 0.5 and holds it for 0.5 s, then lowers alpha by 0.05 ten times at
    /// 0.1 s steps, reaching about 0 after roughly 1.5 s. The border stays enabled and shakeCamera
    /// is left true by this method.
    /// </summary>
    public IEnumerator BoarderHit()
    {
        shakeCamera = true;
        boarderAlpha = 0.5f;
        playerHitBoarder.enabled = true;
        playerHitBoarder.color = new Color(0.5f, 0.5f, 0.5f, boarderAlpha);
        yield return new WaitForSeconds(0.5f); 
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.1f);
            boarderAlpha -= 0.05f;
            playerHitBoarder.color = new Color(0.5f, 0.5f, 0.5f, boarderAlpha);
        }

    }

    /// <summary>
    /// The game-over switch runs on every call made while health is at or below zero.
    /// </summary>
    public void CheckHealth()
    {
        if (health <= 0)
        {
            StartMenu.instance.ChangeMenuState(StartMenu.MENUSTATE.GAMEOVER);
           
        }
        else if (health > Attributes.instance.playerMaxHealth)
        {
            health = Attributes.instance.playerMaxHealth;
        }
    }

    /// <summary>
    /// Plays the planet-dead sound and destroys every object tagged Missle, Asteroid, Item or
    /// Bullet; a tag with no objects gives an empty array and is passed over.
    /// </summary>
    public void KillAll()
    {
        Instantiate(planetDeadAudio, playerTrans.position, Quaternion.identity);
        GameObject[] missles = GameObject.FindGameObjectsWithTag("Missle");
        if (missles.Length > 0)
        {
            for (int i = 0; i < missles.Length; i++)
            {
                Destroy(missles[i]);
            }

        }
        GameObject[] asteroids = GameObject.FindGameObjectsWithTag("Asteroid");
        if (asteroids.Length > 0)
        {
            for (int i = 0; i < asteroids.Length; i++)
            {
                Destroy(asteroids[i]);
            }
        }
        GameObject[] items = GameObject.FindGameObjectsWithTag("Item");
        if (items.Length > 0)
        {
            for (int i = 0; i < items.Length; i++)
            {
                Destroy(items[i]);
            }
        }
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
        if (bullets.Length > 0)
        {
            for (int i = 0; i < bullets.Length; i++)
            {
                Destroy(bullets[i]);
            }
        }
    }

    // used for placing a place of random mines.
    public void SpawnMine()
    {
        // Each mine lands in a quadrant chosen by two coin flips, with x and y each between 0.8
        // and 3 units from the origin, so no mine is closer than 0.8 to either axis.
        for (int i = 0; i < UpgradeInfo.instance.numberOfMines; i++)
        {
            int plusMinus1 = Random.Range(0, 2);
            int plusMinus2 = Random.Range(0, 2);

            float randX;
            float randY;

            if (plusMinus1 == 0)
            {
                randX = Random.Range(0.8f, 3);
            }
            else
            {
                randX = Random.Range(-0.8f, -3);
            }
            if (plusMinus2 == 0)
            {
                randY = Random.Range(0.8f, 3);
            }
            else
            {
                randY = Random.Range(-0.8f, -3);
            }

            Instantiate(mine, new Vector3(randX, randY, 0.0f), Quaternion.identity);
        }
    }
    public int BombsAvailable
    {
        get { return bombsAvailable; }
        set { bombsAvailable = value; }
    }
    public SHOOTINGTYPE ShootingType
    {
        get { return shootingType; }
        set { shootingType = value; }
    }

    /// <summary>
    /// Integer Random.Range excludes the upper bound, so any index from 0 to Length - 1 can come
    /// back.
    /// </summary>
    int GrabRandomBulletSpawn()
    {
        return Random.Range(0, bulletSpawns.Length);
    }
    /// <summary>
    /// Each bomb takes one BombAmmo and one CurrentAmmo, spawns its sound at the player and the
    /// bomb at the bullet spawn, and does nothing while paused or out of bombs.
    /// </summary>
    public void PlayParticleBomb()
    {
        if (Weapon.instance.BombAmmo > 0 && Time.timeScale != 0)
        {
            Weapon.instance.BombAmmo--;
            Weapon.instance.CurrentAmmo--;
            Instantiate(bombAudio, playerTrans.position, Quaternion.identity);
            Instantiate(particleBomb, bulletSpawn.transform.position, Quaternion.identity);

        }
    }
    /// <summary>
    /// Called each frame while emitInvunerable is set. It counts frame time and keeps the particles
    /// on until more than invTimer (10 s) has passed, then turns them off, clears the flag and
    /// resets the count for the next use.
    /// </summary>
    public void PlayInvunerable()
    {
        if (invCounter > invTimer)
        {
            emitInvunerable = false;
            invCounter = 0;
            invunerableObject.particleEmitter.emit = false;
        }
        else
        {
            invCounter += Time.deltaTime;
            invunerableObject.particleEmitter.emit = true;
        }
    }

    public float Health
        {
        get { return health; }
        set { health = value; }
        }
    /// <summary>
    /// Clears the field, spawns the mushroom cloud just in front of the origin and swaps in the
    /// destroyed texture, then after 4 seconds of scaled time switches to the game-over menu.
    /// </summary>
    public IEnumerator DestoryPlanet()
    {
        KillAll();
        Instantiate(mushroomCloud, new Vector3(0, 0, -1.5f), Quaternion.identity);
        planet.renderer.material.mainTexture = planetSix;
        
        yield return new WaitForSeconds(4);
        StartMenu.instance.ChangeMenuState(StartMenu.MENUSTATE.GAMEOVER);
    }
    /// <summary>
    /// Same logic as Recharge, but run every frame as a coroutine and adding 0.0003 per frame.
    /// </summary>
    IEnumerator HealPlanet()
    {
        while (true)
        {
            {
                if (Time.timeScale == 1)
                {
                    if (health <= 0)
                    {
                        // runMushroomOnce keeps the destruction sequence to a single start, even
                        // though this check repeats while health stays at zero.
                        if (!runMushroomOnce)
                        {
                            runMushroomOnce = true;
                            atmosphere.renderer.material.color = new Color(atmosphere.renderer.material.color.r, atmosphere.renderer.material.color.g, atmosphere.renderer.material.color.b, 0);
                            StartCoroutine(DestoryPlanet());

                        }
                    }
                    else if (health <= Attributes.instance.playerMaxHealth)
                    {
                        health += 0.0003f;
                    }
                    else if (health > Attributes.instance.playerMaxHealth)
                    {
                        health = Attributes.instance.playerMaxHealth;
                    }
                }
                yield return 0;
            }
        }
    }
    /// <summary>
    /// Runs every 0.1 s and acts only while timeScale is exactly 1, so pause or slow motion stops
    /// regeneration. Health grows 0.003 per tick, or 0.03 per second, so one point takes about 33
    /// s. It can pass the maximum by up to one step before the next tick clamps it.
    /// </summary>
    public void Recharge()
    {
        if (Time.timeScale == 1)
        {
            if (health <= 0)
            {
                // The flag keeps repeated ticks at zero health from starting DestoryPlanet more
                // than once.
                if (!runMushroomOnce)
                {
                    runMushroomOnce = true;
                    atmosphere.renderer.material.color = new Color(atmosphere.renderer.material.color.r, atmosphere.renderer.material.color.g, atmosphere.renderer.material.color.b, 0);
                    StartCoroutine(DestoryPlanet());

                }
            }
            else if (health <= Attributes.instance.playerMaxHealth)
            {
                health += 0.003f;
            }
            else if (health > Attributes.instance.playerMaxHealth)
            {
                health = Attributes.instance.playerMaxHealth;
            }
        }
    }
}

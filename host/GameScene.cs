/*
 * Builds the Game scene: camera, FPS counter, backdrop and planet layers, the player with its
 * shots and effects, the HUD bars and buttons, the enemies and their spawn points, item points,
 * the buddy, and the between-wave and pause menus. Shot, Body, Point, MakeEnemy and PlanetLooks
 * wrap the shared building blocks in Scenes (Prefab, Obj, Look, Sphere). Objects from Prefab are
 * handed to components as fields, while objects from Obj are placed in the scene directly. Order
 * matters wherever one object feeds another: the explosion, money text and explode sound exist
 * before any enemy refers to them, and the small missile exists before the split enemy takes it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>A shot: a small trigger with a Rigidbody that goes after a few seconds.</summary>
		static GameObject Shot(string name, string tag, float seconds = 4)
		{
			GameObject go = Prefab(name, tag);
			// Look uses the shot's own name as its texture name.
			Look(go, name);
			// A 0.1 trigger sphere reports overlaps rather than blocking bodies; the bomb blast
			// later widens this same collider through GetComponent<Collider>().
			Sphere(go, 0.1f, true);
			go.AddComponent<Rigidbody>();
			// The lifetime defaults to 4 seconds; the laser and bomb blast pass 1 and the buddy's
			// seeker passes 3.
			go.AddComponent<TimedDestroyed>().timeToDestory = seconds;
			return go;
		}

		/// <summary>An enemy body: a solid sphere with a Rigidbody.</summary>
		static GameObject Body(string name, string tag, float radius)
		{
			GameObject go = Prefab(name, tag);
			Look(go, name);
			// Unlike a shot, the sphere is solid (isTrigger false), and its size comes from the
			// caller, from 0.08 for the alien shot to 0.5 for the mother ship.
			Sphere(go, radius, false);
			go.AddComponent<Rigidbody>();
			return go;
		}

		/// <summary>
		/// An empty child marker. Obj places it under the parent, then localPosition moves it
		/// relative to the parent, so (0, 0.7) sits 0.7 above the parent's centre wherever the
		/// parent is.
		/// </summary>
		static GameObject Point(string name, GameObject parent, float x, float y)
		{
			GameObject go = Obj(name, 0, 0, null, parent);
			go.transform.localPosition = new Vector3(x, y, 0);
			return go;
		}

		/// <summary>
		/// Wraps Body and fills the Enemy stats; money is the floating money-text template and
		/// sound the explode sound. Callers take .gameObject for the enemy lists, or keep the Enemy
		/// to change price, as the alien shot does.
		/// </summary>
		static Enemy MakeEnemy(string name, string tag, float radius, float health, float speed, bool seeking, GameObject explosion,
			GameObject money, GameObject sound)
		{
			Enemy e = Body(name, tag, radius).AddComponent<Enemy>();
			e.health = health;
			e.speed = speed;
			e.seekingTarget = seeking;
			e.particleExplosion = explosion;
			e.textMesh = money;
			e.AudioComp = sound;
			return e;
		}

		static Texture2D[] PlanetLooks(int stage)
		{
			// Three names per stage: stage 2 gives planet0Look2, planet1Look2 and planet2Look2.
			return Textures("planet0Look" + stage, "planet1Look" + stage, "planet2Look" + stage);
		}

		/// <summary>
		/// Runs once, when the scene is built: it only creates objects and fills component fields.
		/// </summary>
		static void Game()
		{
			MainCamera().gameObject.AddComponent<Animation>();
			// Camera.main finds the camera that MainCamera just tagged, so the Animation and the
			// CameraShake with its 0.5-second clip end up on the same object.
			Camera.main.gameObject.AddComponent<CameraShake>().cameraShake = new AnimationClip("cameraShake", 0.5f);
			GameObject fps = Obj("FPS");
			Text(fps, "", 0.9f, 0.98f);
			fps.AddComponent<FPS>();

			GameObject background = Obj("Background");
			// z 5 puts the background behind the objects at z 0, seen from the camera at z -10.
			background.transform.position = new Vector3(0, 0, 5);
			Look(background, null);
			background.AddComponent<SelectBackground>().backgrounds = Textures("background0", "background1", "background2");
			GameObject planet = Obj("Planet");
			Look(planet, null);
			planet.AddComponent<Rotate>().rotAmount = 0.5f;
			GameObject atmosphere = Obj("Atmosphere");
			Look(atmosphere, null);
			atmosphere.AddComponent<Atmosphere>().atmosphere = Textures("atmosphere0", "atmosphere1");
			GameObject dead = Obj("PlanetDead");
			// The dead-planet look starts hidden; its Animation holds a 2-second planetExplode
			// clip.
			Look(dead, "planetExplosion", false);
			dead.AddComponent<Animation>().clip = new AnimationClip("planetExplode", 2);
			dead.AddComponent<PlanetDead>();
			GameObject field = Obj("ForceField", 0, 0, "Force Field");
			// A zero scale keeps the force field from showing at the start; Show marks it "(scaled
			// to 0)" while the scale stays at zero.
			field.transform.localScale = new Vector3(0, 0, 0);
			Look(field, "forceField");
			Sphere(field, 0.5f, true);
			field.AddComponent<Shield>();

			// These three templates are shared by every ordinary enemy below, so they must exist
			// before the first MakeEnemy call.
			GameObject explosion = Effect("Explosion", 1);
			GameObject money = Prefab("MoneyText");
			Text(money, "");
			money.AddComponent<PlayMoney>();
			GameObject boom = Sound("explode");

			GameObject player = Obj("Player", 0, 0, "Player");
			Look(player, "gun");
			Sphere(player, 0.6f, true);
			Player p = player.AddComponent<Player>();
			// bulletSpawn and seekerSpawn share the point 0.7 above the gun; the three multi-shot
			// spawns sit 0.2 left, 0.2 right and 0.8 above.
			p.bulletSpawn = Point("BulletSpawn", player, 0, 0.7f);
			p.seekerSpawn = Point("SeekerSpawn", player, 0, 0.7f);
			p.bulletSpawns = new[] { Point("BulletSpawnLeft", player, -0.2f, 0.7f), Point("BulletSpawnRight", player, 0.2f, 0.7f),
				Point("BulletSpawnTop", player, 0, 0.8f) };
			GameObject shield = Point("Invulnerable", player, 0, 0);
			// The invulnerability particles get radius 1.2, twice the player's 0.6 collider.
			shield.AddComponent<ParticleEmitter>().radius = 1.2f;
			p.invunerableObject = shield;
			p.mushroomCloud = Effect("MushroomCloud", 4);
			// Player stores Rigidbodies rather than GameObjects for these shots, so each Shot's
			// body is fetched; all four use tag Bullet and the 4-second default lifetime.
			p.projectile = Shot("Shot", "Bullet").GetComponent<Rigidbody>();
			p.muiltyShot = Shot("TripleShot", "Bullet").GetComponent<Rigidbody>();
			p.seekerMissle = Shot("Seeker", "Bullet").GetComponent<Rigidbody>();
			p.energyShot = Shot("EnergyShot", "Bullet").GetComponent<Rigidbody>();
			// The laser gets its own tag, Lazer, and a 1-second life; its TrailRenderer goes on
			// the same object.
			GameObject laser = Shot("Laser", "Lazer", 1);
			p.trialRender = laser.AddComponent<TrailRenderer>();
			p.lazer = laser.GetComponent<Rigidbody>();
			GameObject flak = Shot("FlakShell", "FlakShell");
			// The flak burst is a 0.5-second effect with its own trigger sphere of 0.6, six times
			// the shell's 0.1.
			GameObject flakBurst = Effect("Flak", 0.5f, "Flak");
			Sphere(flakBurst, 0.6f, true);
			flak.AddComponent<FlakGun>().explosion = flakBurst;
			p.flakGun = flak.GetComponent<Rigidbody>();
			// The mine is a plain trigger without a Rigidbody or lifetime, and Player keeps it as
			// a GameObject.
			GameObject mine = Prefab("Mine", "Mine");
			Look(mine, "mine");
			Sphere(mine, 0.15f, true);
			p.mine = mine;
			GameObject bomb = Shot("BombBlast", "BombColl", 1);
			// Shot made a 0.1 trigger; the blast widens it to 2.5 to match the particle radius set
			// below.
			bomb.GetComponent<Collider>().radius = 2.5f;
			ParticleEmitter blast = bomb.AddComponent<ParticleEmitter>();
			blast.emit = true;
			blast.radius = 2.5f;
			p.particleBomb = bomb;
			p.bombAudio = Sound("bomb", 2);
			p.planetDeadAudio = Sound("planetDead", 3);
			p.atmosphere = atmosphere;
			p.planet = planet;
			p.planetSix = new Texture2D("planetDestroyed");
			p.planet1 = PlanetLooks(1);
			p.planet2 = PlanetLooks(2);
			p.planet3 = PlanetLooks(3);
			p.planet4 = PlanetLooks(4);
			p.planet5 = PlanetLooks(5);
			p.singleAudio = Clip("single", 0.3f);
			p.rapid = Clip("rapid", 0.2f);
			p.lazerAudio = Clip("laser", 0.5f);
			p.tripleShotTimer = 0.15f;
			// A full 480x320 rectangle from the origin, so the hit border covers the whole screen.
			p.playerHitBoarder = Image(Obj("HitBorder"), "hitBorder", 0, 0, 480, 320);

			// The HUD script draws the bars; its frame and buttons come on with ObjectPool.
			GameObject hudObject = Obj("HUD");
			HUD hud = hudObject.AddComponent<HUD>();
			hudObject.AddComponent<Bullet>();
			// Textures keeps this order, so even indexes hold the Empty texture and odd indexes
			// the Full texture of the same bar, in the pairs energy, health, shield, power.
			string[] bars = { "energyEmpty", "energyFull", "healthEmpty", "healthFull", "shieldEmpty", "shieldFull", "powerEmpty", "powerFull" };
			Texture2D[] bar = Textures(bars);
			hud.progressBarEmpty = bar[0]; hud.progressBarFull = bar[1];
			hud.playerHealthEmpty = bar[2]; hud.playerHealthFull = bar[3];
			hud.playerShieldEmpty = bar[4]; hud.playerShieldFull = bar[5];
			hud.powerBarEmpty = bar[6]; hud.powerBarFull = bar[7];
			// These rectangles use values under 1, unlike the pixel rectangles Image takes; the
			// energy bar at x 0.02 and the power timer at 0.95 sit at opposite edges.
			hud.energyRect = new Rect(0.02f, 0.9f, 0.03f, 0.5f);
			hud.powerTimerRect = new Rect(0.95f, 0.9f, 0.03f, 0.5f);
			hud.healthRect = new Rect(0.3f, 0.02f, 0.4f, 0.05f);
			hud.shieldRect = new Rect(0.3f, 0.08f, 0.4f, 0.04f);
			hud.healthSpacingStart = 1.02f;
			hud.healthSpacingEnd = 0.96f;

			GameObject frame = Obj("HudFrame");
			// The frame covers the bottom 80 pixels; Fire and Bomb are its children and sit inside
			// it at x 400 and 330.
			Image(frame, "hudFrame", 0, 0, 480, 80);
			GameObject fire = Obj("Fire", 0, 0, null, frame);
			Image(fire, "fireSingle", 400, 10, 70, 70);
			fire.AddComponent<HUDWeaponButtons>().button = HUDWeaponButtons.Button.Fire;
			// Six fire textures in the order single, triple, seeker, laser, energy, flak; the
			// first matches the texture Image just set.
			fire.AddComponent<ChangeFireButton>().changeFireButton = Textures("fireSingle", "fireTriple", "fireSeeker", "fireLaser", "fireEnergy", "fireFlak");
			GameObject bombButton = Obj("Bomb", 0, 0, null, frame);
			Image(bombButton, "bomb", 330, 10, 60, 60);
			bombButton.AddComponent<HUDWeaponButtons>().button = HUDWeaponButtons.Button.Bomb;
			GameObject ammo = Obj("BombAmmo", 0, 0, null, frame);
			Text(ammo, "", 0.75f, 0.05f);
			ammo.AddComponent<BombAmmoText>();
			GameObject moneyText = Obj("Money");
			// The HUD keeps the GUIText that Text returns, which starts as $0 near the top right.
			hud.moneyOnScreen = Text(moneyText, "$0", 0.85f, 0.95f);
			moneyText.AddComponent<MoneyOnScreenColor>().textColor = new Color(0, 1, 0, 1);
			GameObject miniMap = Obj("MiniMap");
			// Laid out for 480x320 and shrunk to a fifth by ResizeGUI.
			hud.miniMap = Image(miniMap, "miniMap", 1900, 1100, 500, 500);
			// Divided by five, the inset 1900, 1100, 500, 500 becomes 380, 220, 100, 100, which
			// ends exactly at the 480x320 top-right corner.
			miniMap.AddComponent<ResizeGUI>().minimap = true;
			miniMap.AddComponent<RadarPulse>();
			GameObject left = Obj("Left");
			Image(left, "left", 10, 10, 60, 60);
			left.AddComponent<DirectionButtons>().direction = DirectionButtons.DirectionButton.Left;
			GameObject right = Obj("Right");
			Image(right, "right", 80, 10, 60, 60);
			right.AddComponent<DirectionButtons>().direction = DirectionButtons.DirectionButton.Right;
			GameObject pause = Obj("Pause");
			Image(pause, "pause", 420, 260, 50, 50);
			DirectionButtons pb = pause.AddComponent<DirectionButtons>();
			pb.direction = DirectionButtons.DirectionButton.Pause;
			// This reuses the texture that Image set on this object, so Image has to run before
			// this line.
			pb.pauseTexture = pause.guiTexture.texture as Texture2D;
			pb.playTexture = new Texture2D("play");
			ObjectPool pool = Obj("Pool").AddComponent<ObjectPool>();
			pool.miniMapCamera = miniMap;
			pool.hud = frame;
			pool.leftButton = left;
			pool.rightButton = right;
			pool.pauseButton = pause;
			pool.money = moneyText;
			// The six HUD parts start inactive and ObjectPool holds them through the fields above;
			// while they are inactive, Session's Target reports them as not on screen.
			foreach (GameObject go in new[] { miniMap, frame, left, right, pause, moneyText }) go.active = false;

			// Enemies: later waves reach further down the list.
			GameObject smallMissile = MakeEnemy("SmallMissile", "Missle", 0.1f, 1, 0.5f, true, explosion, money, boom).gameObject;
			// GrowingEnemy and SplitEnemy are their own components, so they take a Body directly
			// and get no health, speed or sound here.
			GameObject growing = Body("GrowingEnemy", "Missle", 0.2f);
			GrowingEnemy ge = growing.AddComponent<GrowingEnemy>();
			ge.particleExplosion = explosion;
			ge.textMesh = money;
			GameObject split = Body("SplitEnemy", "Missle", 0.2f);
			SplitEnemy se = split.AddComponent<SplitEnemy>();
			se.particleExplosion = explosion;
			se.textMesh = money;
			// The split points sit 0.3 to either side, just outside the enemy's 0.2 radius.
			se.spawnL = Point("SplitLeft", split, -0.3f, 0);
			se.spawnR = Point("SplitRight", split, 0.3f, 0);
			se.smallEnemy = smallMissile;
			// FastMissile has health 4 and BigAsteroid 6, against 1 for the first two; the
			// asteroids have seeking off.
			GameObject[] enemies = {
				MakeEnemy("Missile", "Missle", 0.15f, 1, 0.35f, true, explosion, money, boom).gameObject,
				MakeEnemy("Asteroid", "Asteroid", 0.2f, 1, 0.3f, false, explosion, money, boom).gameObject,
				MakeEnemy("FastMissile", "Missle", 0.15f, 4, 0.5f, true, explosion, money, boom).gameObject,
				MakeEnemy("BigAsteroid", "Asteroid", 0.3f, 6, 0.25f, false, explosion, money, boom).gameObject,
				growing, split };
			SpawnMissles spawner = Obj("Spawner").AddComponent<SpawnMissles>();
			// All three spawner fields refer to one array, so a change made through one is seen
			// through all.
			spawner.enemyGO = spawner.enemyGO2 = spawner.enemyGO3 = enemies;
			for (int i = 0; i < 8; i++)
			{
				// Eight Spawn points on a circle of radius 3.6, 45 degrees apart: i = 2 gives PI/2
				// and so (0, 3.6), and i = 1 gives about (2.55, 2.55).
				double a = i * System.Math.PI / 4;
				Obj("Spawn" + i, 3.6f * (float)System.Math.Cos(a), 3.6f * (float)System.Math.Sin(a), "Spawn");
			}

			// Rare enemies shoot planet-seeking shots.
			Enemy shot = MakeEnemy("AlienShot", "PlayerMissle", 0.08f, 1, 0.8f, true, explosion, money, boom);
			// The price is set to 0, and the tag PlayerMissle differs from the Missle tag on the
			// ordinary enemies.
			shot.price = 0;
			// The alien ship, the pirate and the fleet ship all share this one Rigidbody as their
			// bullet.
			Rigidbody alienShot = shot.GetComponent<Rigidbody>();
			AlienShip alien = Body("AlienShip", "Rare", 0.3f).AddComponent<AlienShip>();
			alien.price = 25;
			alien.particleExplosion = explosion;
			alien.shotSpawnPoint = Point("AlienGun", alien.gameObject, 0, -0.3f);
			alien.bullet = alienShot;
			alien.spawn = Clip("alienSpawn", 2);
			alien.spinning = Clip("alienSpin", 2);
			alien.dieAudio = Sound("alienDie");
			alien.shootingAudio = Sound("alienShoot");
			Saucer saucer = Body("Saucer", "Rare", 0.3f).AddComponent<Saucer>();
			saucer.price = 30;
			saucer.particleExplosion = explosion;
			saucer.shotSpawnPoint = Point("SaucerBeam", saucer.gameObject, 0, -0.3f);
			saucer.spawn = Clip("saucerSpawn", 2);
			saucer.spinning = Clip("saucerSpin", 2);
			Pirate pirate = Body("Pirate", "Rare", 0.3f).AddComponent<Pirate>();
			pirate.price = 25;
			pirate.particleExplosion = explosion;
			pirate.shotSpawnPoint = Point("PirateGun", pirate.gameObject, 0, -0.3f);
			pirate.bullet = alienShot;
			pirate.spawn = Clip("pirateSpawn", 2);
			pirate.shoot = Sound("pirateShoot");
			pirate.die = Sound("pirateDie");
			// The fleet ship reaches the game only through the mother ship's fleetShips field, not
			// through the rare list.
			FleetShip fleet = Body("FleetShip", "Rare", 0.15f).AddComponent<FleetShip>();
			fleet.price = 10;
			fleet.particleExplosion = explosion;
			fleet.shotSpawnPoint = Point("FleetGun", fleet.gameObject, 0, -0.15f);
			fleet.bullet = alienShot;
			MotherShip mother = Body("MotherShip", "Rare", 0.5f).AddComponent<MotherShip>();
			mother.price = 100;
			mother.particleExplosion = explosion;
			mother.fleetShips = fleet.gameObject;
			mother.spawn = Point("Hangar", mother.gameObject, 0, -0.5f);
			mother.spawnAudio = Clip("motherShip", 5);
			mother.dieAudio = Sound("motherShipDie");
			// Four rare ships in this order: alien, saucer, pirate, mother ship.
			Obj("RareSpawner").AddComponent<SpawnRareEnemies>().rareEnemies = new[] { alien.gameObject, saucer.gameObject, pirate.gameObject, mother.gameObject };
			for (int i = 0; i < 4; i++)
			{
				// Four RareSpawn points on a circle of radius 2.8, 90 degrees apart and turned by
				// 0.4 radians: i = 0 gives about (2.58, 1.09).
				double a = i * System.Math.PI / 2 + 0.4;
				Obj("RareSpawn" + i, 2.8f * (float)System.Math.Cos(a), 2.8f * (float)System.Math.Sin(a), "RareSpawn");
			}

			SpawnItems items = Obj("ItemSpawner").AddComponent<SpawnItems>();
			// The corners (±2, ±1.5), counter-clockwise from the top right.
			items.itemSpawnPoint = new[] { Obj("ItemPoint0", 2, 1.5f), Obj("ItemPoint1", -2, 1.5f), Obj("ItemPoint2", -2, -1.5f), Obj("ItemPoint3", 2, -1.5f) };

			GameObject buddy = Obj("Buddy", 1.5f, 0);
			Look(buddy, "buddy");
			AIBuddy ai = buddy.AddComponent<AIBuddy>();
			// The buddy's seeker lives 3 seconds, one less than the player's shots.
			ai.seekerMissle = Shot("BuddySeeker", "Bullet", 3);
			ai.buddyShootingSpawnPoint = Point("BuddyGun", buddy, 0, 0.2f);

			GameObject wave = Obj("WaveText");
			// No texture and hidden at the start; WaveText holds the four textures it can show.
			Image(wave, null, 140, 130, 200, 60, false);
			wave.AddComponent<WaveText>().waveTextures = Textures("invasionIncoming", "count3", "count2", "count1");

			// Between waves: the stats and the Upgrade / Next invasion picture with its arrows.
			Arrow<NextWaveMenu>("NextWaveLeft", 60).direction = NextWaveMenu.Direction.Left;
			// Arrows at x 60 and 360, each 60 wide, leave 120 to 360 free, where the 180-wide
			// image at 150 sits.
			Arrow<NextWaveMenu>("NextWaveRight", 360).direction = NextWaveMenu.Direction.Right;
			GameObject nextImage = Obj("NextWaveImage");
			// Hidden at the start, and handed to InvasionComplete below as its button.
			GUITexture nextPicture = Image(nextImage, "upgrade", 150, 130, 180, 60, false);
			NextWaveMenu nwm = nextImage.AddComponent<NextWaveMenu>();
			nwm.direction = NextWaveMenu.Direction.Image;
			// The starting texture, upgrade, is also the first of the four option textures.
			nwm.optionTextures = Textures("upgrade", "nextInvasion", "none", "mainMenu");
			GameObject statsBackground = Obj("StatsBackground");
			GUITexture statsPicture = Image(statsBackground, "statsBackground", 0, 0, 480, 320, false);
			statsBackground.AddComponent<ResizeGUI>().background = true;
			InvasionComplete ic = Obj("Stats").AddComponent<InvasionComplete>();
			// Four stat lines at x 0.5, going down from 0.9 by 0.1 and then by 0.08.
			ic.guitext1 = Text(Obj("StatsTitle"), "", 0.5f, 0.9f);
			ic.guitext2 = Text(Obj("StatsKills"), "", 0.5f, 0.8f);
			ic.guitext3 = Text(Obj("StatsMoney"), "", 0.5f, 0.72f);
			ic.guitext4 = Text(Obj("StatsAccuracy"), "", 0.5f, 0.64f);
			ic.guitexture = statsPicture;
			ic.button = nextPicture;

			Arrow<PauseMenu>("PauseLeft", 60).direction = PauseMenu.Direction.Left;
			Arrow<PauseMenu>("PauseRight", 360).direction = PauseMenu.Direction.Right;
			GameObject pauseImage = Obj("PauseImage");
			// Unlike the next-wave image, the pause image is created shown.
			Image(pauseImage, "resume", 150, 130, 180, 60);
			PauseMenu pm = pauseImage.AddComponent<PauseMenu>();
			pm.direction = PauseMenu.Direction.Image;
			pm.optionTextures = Textures("resume", "effectsOn", "musicOn", "quit");
			// Both toggle arrays hold Off at index 0 and On at index 1.
			pm.soundTextures = Textures("musicOff", "musicOn");
			pm.sfxTextures = Textures("effectsOff", "effectsOn");
		}
	}
}

// The host's part: builds the scenes' objects, runs frames, plays the player's input and the physics' hits, prints what a player sees.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Example
{
	/// <summary>
	/// Prefab built by Level1. Main clones it at second 20 to hit the helicopter, and the tests
	/// clone it too.
	/// </summary>
	public static GameObject playerBullet;

	public static void Main()
	{
		// These must be set before any frame. Each frame adds deltaTime to Time.time, so at 1/30
		// s, 30 frames make one second.
		Screen.width = 800;
		Screen.height = 480;
		Time.deltaTime = 1 / 30f;
		Input.acceleration = new Vector3(0, 0, -1);
		Menu();
		// One second of menu frames, so the buttons are drawn and GUI.Click can find them in
		// GUI.drawn.
		Frames(30);
		ShowMenu("menu opened");
		// Each step presses a button by name, or Escape for "back key". The click is read during
		// the next frame's OnGUI and cleared at its end. The second frame then redraws with no
		// click pending, and ShowMenu prints that drawing.
		foreach (var button in new[] { "musicOn", "texSoundOn", "texSoundOff", "texApp", "texShare", "back key", "no", "missionBtn" })
		{
			if (button == "back key") Input.keysDown.Add(KeyCode.Escape);
			else GUI.Click("Button " + button);
			Frames(2);
			ShowMenu(button);
		}
		// The level part runs only when a menu click has called Application.LoadLevel(1).
		if (Application.loadedLevel != 1) return;

		// Drops every menu object, timer and touch, as a level load does, before Level1 builds the
		// new scene.
		Engine.Clear();
		Level1();
		var player = GameObject.Find("PlayerSpawn");
		var tank = GameObject.Find("MiniTank");
		// 30 seconds of 30 frames each.
		for (int second = 1; second <= 30; second++)
		{
			// The touch lasts one frame, because the inner loop clears the touches after every
			// frame.
			if (second == 3) Input.touches.Add(new Touch { position = new Vector2(200, 240), deltaPosition = new Vector2(6, 2) });
			// The first Escape pauses the player and the second resumes, since PlayerRotation
			// flips isPause on each press.
			if (second == 5 || second == 7) Input.keysDown.Add(KeyCode.Escape);
			int flashes = 0;
			GameObject heli = null;
			for (int frame = 0; frame < 30; frame++)
			{
				Frames(1);
				// Looked up every frame because HeliInstantiate replaces an inactive helicopter
				// with a new clone. The clone keeps the prefab's child names, so
				// Find("Gun/muzzleFlash") works on it.
				heli = GameObject.Find("Apache(Clone)");
				if (heli.transform.Find("Gun/muzzleFlash").gameObject.activeSelf) flashes++;
				Input.touches.Clear();
			}
			// The player stays at the origin, so the helicopter position's magnitude is its
			// distance from the player.
			Console.WriteLine($"{second,2}s: helicopter {heli.transform.position.magnitude:0} m away, followed at {GameObject.Find("HeliFollower").transform.position}, attacking {HeliInstantiate.isRotateTowardsPlayer}, flash in {flashes} of 30 frames"
				+ $", gun sound {heli.transform.Find("Gun/HeliGunSound").gameObject.activeSelf}; health {player.GetComponent<PlayerProperties>().playerHealth:0.##}; tank facing {tank.transform.eulerAngles}"
				+ $", {Engine.objects.Count(g => g.name == "TankBullet(Clone)")} bullets in flight, sound {tank.GetComponent<AudioSource>().isPlaying}; view {player.transform.eulerAngles}; paused {player.GetComponent<PlayerRotation>().isPause}");
			if (second == 16) Console.WriteLine($"spawn point moved to {GameObject.Find("HeliSpawn").transform.position}");
			if (second != 20) continue;
			// Engine.Collide calls only the bullet clone's OnCollisionEnter, with the player as
			// the other object. The clone's playerObject still points to the player's
			// PlayerProperties, because that object lies outside the cloned hierarchy.
			Engine.Collide(Object.Instantiate(tank.GetComponent<MiniTankAI>().bullet.gameObject, player.transform.position, Quaternion.identity), player);
			Console.WriteLine($"a tank bullet hits the player: health {player.GetComponent<PlayerProperties>().playerHealth:0.##}");
			// Shot from the helicopter's own position and rotation. The clone's bq is remapped to
			// the clone's transform, because it pointed into the copied hierarchy.
			var shot = Object.Instantiate(playerBullet, heli.transform.position, heli.transform.rotation);
			Engine.Collide(shot, heli);
			Console.WriteLine($"the player's bullet hits the helicopter: helicopter active {heli.activeSelf}, bullet active {shot.activeSelf}, explosion at {GameObject.Find("Explosion(Clone)").transform.position}");
			// In this frame HeliInstantiate finds the old helicopter inactive and clones a new
			// one. Find skips the old one because it is no longer in the scene.
			Frames(1);
			Console.WriteLine($"a new Apache(Clone) at the spawn point: {GameObject.Find("Apache(Clone)").transform.position}");
		}
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	/// <summary>
	/// GUI.drawn holds only what the last frame drew. MenuAudio prints false once that object is
	/// destroyed or inactive, because Find sees only objects in the scene.
	/// </summary>
	static void ShowMenu(string step)
	{
		var camera = GameObject.Find("Camera").transform.position;
		var heli = GameObject.Find("HeliMenu").transform;
		Console.WriteLine($"{step}: drawn [{string.Join(", ", GUI.drawn.Select(d => d.what))}]\n  MusicOn {PlayerPrefs.GetString("MusicOn")}, SoundOn {PlayerPrefs.GetString("SoundOn")}"
			+ $", MenuAudio active {GameObject.Find("MenuAudio") != null}; quit {Application.quit}; level {Application.loadedLevel}, activity indicator {Handheld.activityIndicatorStyle} {Handheld.activityIndicatorStarted}"
			+ $"\n  camera {camera.magnitude:0.#} m from the helicopter at {camera}; fans {heli.Find("backFan").eulerAngles} {heli.Find("topFan").eulerAngles}");
	}

	// The menu scene: the menu with its music, the menu helicopter with its fans, the camera orbiting it.
	public static menu Menu()
	{
		var heli = new GameObject("HeliMenu");
		var wings = heli.AddComponent<HeliMenuWingSpin>();
		wings.backFan = Child(heli, "backFan");
		wings.topfan = Child(heli, "topFan");
		var camera = new GameObject("Camera").AddComponent<SmoothLookAt>();
		camera.target = heli.transform;
		var menu = new GameObject("Menu").AddComponent<menu>();
		// A bare object; ShowMenu only checks whether Find still sees it.
		menu.MenuAudio = new GameObject("MenuAudio");
		return menu;
	}

	// Level 1: the player, the enemy helicopter's spawn point and prefab, its follower and a mini tank.
	public static void Level1()
	{
		var player = new GameObject("PlayerSpawn") { tag = "Player" };
		player.AddComponent<Collider>();
		var rotation = player.AddComponent<PlayerRotation>();
		// The same PlayerRotation is handed to MouseLock, PlayerProperties, the helicopter's wings
		// and the tank, so one Escape press pauses all of them together.
		player.AddComponent<MouseLock>().SPlayerRotation = rotation;
		player.AddComponent<PlayerProperties>().SPlayerRotation = rotation;

		// Being a prefab, it gets no frame calls and Find misses it. HeliInstantiate's clones are
		// named "Apache(Clone)".
		var apache = new GameObject("Apache") { prefab = true };
		var wings = apache.AddComponent<HeliMainWingSpin>();
		wings.backFan = Child(apache, "backFan");
		wings.topfan = Child(apache, "topFan");
		wings.SPlayerRotation = rotation;
		var gun = Child(apache, "Gun");
		Child(gun, "muzzleFlash");
		Child(gun, "HeliGunSound");
		apache.AddComponent<OrbController>();

		var spawn = new GameObject("HeliSpawn");
		spawn.transform.position = new Vector3(0, 60, 500);
		// Three points at x = -300, 0 and 300 (y 60, z 400), while the spawn object itself starts
		// at (0, 60, 500).
		spawn.AddComponent<HeliSpawnMoment>().HeliSpawn = new[] { -300f, 0, 300 }.Select(x => new GameObject("HeliSpawnPoint") { transform = { position = new Vector3(x, 60, 400) } }).ToArray();
		var heliInstantiate = spawn.AddComponent<HeliInstantiate>();
		heliInstantiate.heliPrefab = apache;
		heliInstantiate.player = player;
		new GameObject("HeliFollower").AddComponent<folowHeli>();

		var tankBullet = new GameObject("TankBullet") { prefab = true };
		tankBullet.AddComponent<Rigidbody>();
		tankBullet.AddComponent<Collider>();
		// This points outside the prefab, so every TankBullet clone shares the player's
		// PlayerProperties.
		tankBullet.AddComponent<MIniTanksBulletCollision>().playerObject = player.GetComponent<PlayerProperties>();
		var tank = new GameObject("MiniTank");
		tank.transform.position = new Vector3(40, 0, 60);
		tank.AddComponent<AudioSource>();
		tank.AddComponent<Collider>();
		var tankAI = tank.AddComponent<MiniTankAI>();
		tankAI.bullet = tankBullet.transform;
		tankAI.bulletPosition = Child(tank, "Muzzle").transform;
		// With length 1, the tank's AudioSource reports isPlaying for one second after each Play.
		tankAI.enemyAudio = new AudioClip { name = "enemyAudio", length = 1 };
		tankAI.SPlayerRotation = rotation;

		playerBullet = new GameObject("PlayerBullet") { prefab = true };
		var shot = playerBullet.AddComponent<bullet>();
		shot.bq = playerBullet.transform;
		// The explosion prefab lies outside the bullet's hierarchy, so every bullet clone refers
		// to this same prefab.
		shot.prefebExplosion = new GameObject("Explosion") { prefab = true };
	}

	/// <summary>
	/// The child keeps a zero local position and identity local rotation, so it sits exactly at its
	/// parent.
	/// </summary>
	public static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}

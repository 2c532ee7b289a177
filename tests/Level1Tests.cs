/*
 * xUnit tests of level 1 as built by Example.Level1. Each test drives the stub engine with
 * Example.Frames, or with Run, Near and Press from the base class Scene. The tests feed one-frame
 * touches, key presses and direct collisions, then check the spawned helicopter, the spawn point,
 * an AA helicopter, the tank, both kinds of bullet and the player's view and properties. Several
 * checks read static state that the scripts share across frames, such as
 * HeliInstantiate.isRotateTowardsPlayer, PlayerPrefs and Engine.objects.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Level1Tests : Scene
{
	readonly GameObject player, tank;
	readonly PlayerProperties properties;

	public Level1Tests()
	{
		Example.Level1();
		player = GameObject.Find("PlayerSpawn");
		tank = GameObject.Find("MiniTank");
		properties = player.GetComponent<PlayerProperties>();
	}

	static GameObject Heli => GameObject.Find("Apache(Clone)");
	static bool Active(string path) => Heli.transform.Find(path).gameObject.activeSelf;

	/// <summary>
	/// Loops one frame at a time and never returns if the helicopter never comes within attack
	/// distance.
	/// </summary>
	static void RunUntilAttack()
	{
		while (!HeliInstantiate.isRotateTowardsPlayer) Example.Frames(1);
	}

	// The tank's shots over the given seconds, with their times.
	static List<(float time, GameObject bullet)> TankShots(float seconds)
	{
		// Seeded with the objects that already exist, so only bullets cloned during these frames
		// count. seen.Add is false for a bullet already recorded, which keeps each bullet to one
		// entry, stamped with the time of the frame it first appeared.
		var seen = new HashSet<GameObject>(Engine.objects);
		var shots = new List<(float, GameObject)>();
		for (float end = Time.time + seconds; Time.time < end;)
		{
			Example.Frames(1);
			shots.AddRange(Engine.objects.Where(g => g.name == "TankBullet(Clone)" && seen.Add(g)).Select(g => (Time.time, g)));
		}
		return shots;
	}

	/// <summary>
	/// The touch is cleared after its one frame, so the drag is applied once.
	/// </summary>
	static void Drag(float x, float dx, float dy)
	{
		Input.touches.Add(new Touch { position = new Vector2(x, 200), deltaPosition = new Vector2(dx, dy) });
		Example.Frames(1);
		Input.touches.Clear();
	}

	[Fact]
	public void HelicopterSpawnsTurnsToThePlayerFliesInAndHovers()
	{
		var spawn = GameObject.Find("HeliSpawn").transform.position;
		Example.Frames(1);
		Near(spawn, Heli.transform.position, 1);
		RunUntilAttack();
		var heli = Heli;
		var toPlayer = player.transform.position - heli.transform.position;
		// The helicopter stops on the first frame within 150. At 30 m/s and 30 frames a second
		// each step is 1 m, so it stops between 149 and 150.
		Assert.InRange(toPlayer.magnitude, 149, 150);
		Near(toPlayer * (1 / toPlayer.magnitude), heli.transform.forward);
		Run(1);
		// While attacking, the helicopter is no longer moved forward.
		Assert.Equal(heli.transform.position, Heli.transform.position);
		// Deactivating it makes HeliInstantiate clone a new one at the spawn point on the next
		// frame.
		heli.SetActive(false);
		Example.Frames(1);
		Assert.NotSame(heli, Heli);
		Near(spawn, Heli.transform.position, 1);
	}

	[Fact]
	public void SpawnPointMovesToOneOfItsPointsAfter15sThenEvery20s()
	{
		var spawn = GameObject.Find("HeliSpawn").transform;
		var points = spawn.GetComponent<HeliSpawnMoment>().HeliSpawn.Select(p => p.transform.position);
		var start = spawn.position;
		// The spawn point is unmoved at 14.9 s and moved by 15.1 s. After it is put back, it stays
		// for 19.8 s and moves again within 0.2 s more, which shows a 20 s period.
		Run(14.9f);
		Assert.Equal(start, spawn.position);
		Run(0.2f);
		Assert.Contains(spawn.position, points);
		spawn.position = start;
		Run(19.8f);
		Assert.Equal(start, spawn.position);
		Run(0.2f);
		Assert.Contains(spawn.position, points);
	}

	[Fact]
	public void AttackingHelicopterFlashesSoundsAndDrainsHealth()
	{
		PlayerPrefs.SetString("SoundOn", "True");
		Run(1);
		Assert.Equal((false, false, 1000f), (Active("Gun/muzzleFlash"), Active("Gun/HeliGunSound"), properties.playerHealth));
		RunUntilAttack();
		Assert.Equal((true, true), (Active("Gun/muzzleFlash"), Active("Gun/HeliGunSound")));
		float health = properties.playerHealth;
		Example.Frames(10);
		// 10 frames take 0.5, which is 0.05 per frame, compared to 3 decimals.
		Assert.Equal(health - 0.5f, properties.playerHealth, 3);
	}

	[Fact]
	public void GunSoundsStayOffWhenSoundIsOff()
	{
		PlayerPrefs.SetString("SoundOn", "False");
		RunUntilAttack();
		Assert.False(Active("Gun/HeliGunSound"));
		// A gun sound is added under the AA helicopter's muzzle flash; with SoundOn set to "False"
		// it stays inactive.
		var gunSound = Example.Child(AAHelicopter().heliMuzzelFlash, "HeliGunSound");
		Run(1.1f);
		Assert.False(gunSound.activeSelf);
	}

	// An AA helicopter, not in the example's scene, attacking without the level's helicopter.
	static AAHeliAI AAHelicopter()
	{
		// Deactivating the spawn stops HeliInstantiate's Update, so the attack flag set by hand on
		// the next line is not overwritten.
		GameObject.Find("HeliSpawn").SetActive(false);
		HeliInstantiate.isRotateTowardsPlayer = true;
		var heli = new GameObject("AA");
		var gunner = heli.AddComponent<AAHeliAI>();
		gunner.backFan = Example.Child(heli, "backFan");
		gunner.topfan = Example.Child(heli, "topFan");
		gunner.heliMuzzelFlash = Example.Child(Example.Child(heli, "Gun"), "muzzleFlash");
		gunner.prefebgunBullet = new GameObject("gunBullet");
		gunner.prefebgunBullet.AddComponent<Rigidbody>();
		gunner.prefebgunBullet.SetActive(false);
		gunner.targetPoint = new GameObject("target") { transform = { position = new Vector3(100, 0, 100) } };
		gunner.waitTime = 1;
		return gunner;
	}

	[Fact]
	public void AAHelicopterFiresAfterWaitTimeAndAgainEvery2s()
	{
		var gunner = AAHelicopter();
		var shot = gunner.prefebgunBullet;
		Run(0.9f);
		Assert.False(shot.activeSelf);
		Run(0.2f);
		Assert.True(gunner.heliMuzzelFlash.activeSelf && shot.activeSelf && shot.transform.forward.x > 0);
		// The stub's Rigidbody sums its forces, so 50000 along z after the first shot and 100000
		// after the second show one push of 50000 per shot.
		Assert.Equal(new Vector3(0, 0, 50000), shot.GetComponent<Rigidbody>().force);
		Run(2);
		// After the second shot the bullet sits 5 m above the muzzle flash.
		Near(gunner.heliMuzzelFlash.transform.position + new Vector3(0, 5, 0), shot.transform.position);
		Assert.True(shot.activeSelf);
		Assert.Equal(new Vector3(0, 0, 100000), shot.GetComponent<Rigidbody>().force);
	}

	[Fact]
	public void FollowerTakesTheHelicoptersPositionAndRotation()
	{
		var follower = GameObject.Find("HeliFollower").transform;
		Run(1);
		Assert.Equal((Heli.transform.position, Heli.transform.rotation), (follower.position, follower.rotation));
	}

	[Fact]
	public void TankTurnsToThePlayerAndFiresBurstsOf15ThenRests()
	{
		PlayerPrefs.SetString("SoundOn", "True");
		var shots = TankShots(0.45f);
		Assert.Contains(shots[0].bullet, Engine.objects);
		Assert.True(tank.GetComponent<AudioSource>().isPlaying);
		shots.AddRange(TankShots(6));
		Assert.DoesNotContain(shots[0].bullet, Engine.objects);
		// Shots come about 0.2 s apart, 15 of them span about 3 s, and the 16th follows a rest of
		// 2 to 3.2 s.
		Assert.InRange(shots[1].time - shots[0].time, 0.2f, 0.23f);
		Assert.InRange(shots[14].time - shots[0].time, 2.8f, 3.2f);
		Assert.InRange(shots[15].time - shots[14].time, 2, 3.2f);
		// 33.69 is atan(40 / 60) in degrees, taken from the tank's offset (40, 0, 60) to the
		// player at the origin.
		Near(new Vector3(270, 33.69f, 0), tank.transform.eulerAngles);
	}

	[Fact]
	public void TankDoesNothingWithoutPlayerSpawn()
	{
		// An inactive player is out of the scene, so Find("PlayerSpawn") no longer returns it.
		player.SetActive(false);
		var rotation = tank.transform.rotation;
		Assert.Empty(TankShots(1));
		Assert.Equal(rotation, tank.transform.rotation);
	}

	[Fact]
	public void TankBulletTakes7OnlyFromThePlayer()
	{
		Run(0.1f);
		var tankBullet = GameObject.Find("TankBullet(Clone)");
		Engine.Collide(tankBullet, player);
		Engine.Collide(tankBullet, tank);
		// 1000 minus 7 gives 993; the hit on the tank takes nothing.
		Assert.Equal(993, properties.playerHealth);
	}

	[Fact]
	public void PlayerBulletDeactivatesWhatItHitsAndItselfAndExplodes()
	{
		Run(0.1f);
		var heli = Heli;
		var shot = Object.Instantiate(Example.playerBullet, new Vector3(1, 2, 3), Quaternion.identity);
		Engine.Collide(shot, heli);
		Assert.Equal((false, false), (heli.activeSelf, shot.activeSelf));
		var explosion = GameObject.Find("Explosion(Clone)");
		Assert.Equal(new Vector3(1, 2, 3), explosion.transform.position);
		// The explosion is still there at 2.9 s and gone by 3.1 s.
		Run(2.9f);
		Assert.Contains(explosion, Engine.objects);
		Run(0.2f);
		Assert.DoesNotContain(explosion, Engine.objects);
	}

	[Fact]
	public void PlayerStartsWithItsPropertiesResetsAndSaves()
	{
		Example.Frames(1);
		var start = (30, 0, 0, 1000f);
		Assert.Equal(start, (properties.playerAmmos, properties.playerArmorPower, properties.playerGernadesHave, properties.playerHealth));
		properties.playerAmmos = 5;
		properties.playerHealth = 5;
		properties.resetPlayerProperties();
		Assert.Equal(start, (properties.playerAmmos, properties.playerArmorPower, properties.playerGernadesHave, properties.playerHealth));
		var output = new StringWriter();
		// Redirects the console so the text printed by savePlayerProperties can be compared.
		System.Console.SetOut(output);
		properties.savePlayerProperties();
		Assert.Equal("savePlayerProperties", output.ToString().Trim());
	}

	[Theory]
	[InlineData(RotationAxes.MouseXAndY, 355, 10)]
	[InlineData(RotationAxes.MouseX, 0, 10)]
	[InlineData(RotationAxes.MouseY, 355, 0)]
	public void DragInTheLeftPartTurnsTheView(RotationAxes axes, float x, float y)
	{
		player.GetComponent<MouseLock>().axes = axes;
		Example.Frames(1);
		Drag(100, 20, 10);
		// A drag of (20, 10) pixels turns the view by half a degree per pixel: yaw 10 and pitch
		// -5, which shows as 355. The axes setting keeps only the chosen part.
		Near(new Vector3(x, y, 0), player.transform.eulerAngles);
	}

	[Fact]
	public void ViewTurnsUpAndDownWithin20AndNotFromTheRightStrip()
	{
		var look = player.GetComponent<MouseLock>();
		Example.Frames(1);
		// A 100-pixel upward drag would give 50 degrees but stops at 20. The drag at x = 700 falls
		// in the right strip and leaves rotationX at 0.
		Drag(100, 0, 100);
		Drag(700, 100, -100);
		Assert.Equal((0f, 20f), (look.rotationX, look.rotationY));
	}

	[Fact]
	public void BackKeyPausesTheTankAndTheTouchLookAndResumes()
	{
		Example.Frames(1);
		// The pause blocks both the touch look and the tank's firing until the second press.
		Press(KeyCode.Escape);
		Assert.True(player.GetComponent<PlayerRotation>().isPause);
		Drag(100, 20, 10);
		Assert.Equal(Quaternion.identity, player.transform.rotation);
		Assert.Empty(TankShots(1));
		Press(KeyCode.Escape);
		Assert.NotEmpty(TankShots(1));
	}
}

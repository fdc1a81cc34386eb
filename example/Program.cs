using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scene as the scene file would hold it, then reads one line a step
/// from standard input, "frames horizontal vertical [space]", and runs those frames with that input.
/// Once a second of game time it prints the goat, the villagers and the succubus.
/// </summary>
public static class Program {
	static GameObject Create(string name, float x, float z, Transform parent = null, string tag = "Untagged") {
		GameObject obj = new GameObject(name) { tag = tag };
		obj.transform.parent = parent;
		obj.transform.localPosition = new Vector3(x, 0, z);
		return obj;
	}

	static T Sphere<T>(GameObject obj, bool isTrigger, float radius = .5f) where T : Component {
		SphereCollider sphere = obj.AddComponent<SphereCollider>();
		sphere.isTrigger = isTrigger;
		sphere.radius = radius;
		return obj.AddComponent<T>();
	}

	public static void Main() {
		GameObject sound = Create("SoundManager", 0, 0);
		sound.AddComponent<AudioSource>();
		SoundManager soundManager = sound.AddComponent<SoundManager>();
		foreach (FieldInfo field in typeof(SoundManager).GetFields().Where(field => field.FieldType == typeof(AudioClip))) {
			field.SetValue(soundManager, new AudioClip(field.Name));
		}

		GameObject goat = Create("Goat", 0, 0, null, "Goat");
		goat.AddComponent<Rigidbody>().useGravity = false;
		goat.AddComponent<Animator>();
		GoatController goatController = Sphere<GoatController>(goat, false);
		goatController.lifeBar = Create("LifeBar", 0, 0).AddComponent<Image>();
		goatController.attackBar = Create("AttackBar", 0, 0).AddComponent<Image>();
		CamFolower camera = Create("Camera", 0, -10).AddComponent<CamFolower>();
		camera.Target = goat.transform;
		camera.maxSpeed = 5;

		Sphere<Lava>(Create("Lava", 0, -4), true, 1.5f);

		GameObject villager = Create("Villager", 0, 0, null, "Villager");
		villager.SetActive(false);
		villager.AddComponent<Animator>();
		villager.AddComponent<NavMeshAgent>();
		Sphere<VillagerController>(villager, false);
		SpawnScript spawner = Create("Spawner", 0, 0).AddComponent<SpawnScript>();
		spawner.original = villager;
		spawner.villagerChaseGoal = goat;
		spawner.SpawnPoint1 = Create("SpawnPoint1", -8, 24).transform;
		spawner.SpawnPoint2 = Create("SpawnPoint2", 8, 24).transform;
		spawner.spawnDelay = 3;

		GameObject pentagram = Create("Pentagram", 0, 12);
		pentagram.AddComponent<Animator>();
		Pentagram drop = pentagram.AddComponent<Pentagram>();
		SphereCollider killingSphere = Create("KillingSphere", 0, 0, pentagram.transform, "PentagramTrigger").AddComponent<SphereCollider>();
		killingSphere.isTrigger = true;
		killingSphere.enabled = false;
		Create("Obstacle", 0, 0, pentagram.transform).AddComponent<NavMeshObstacle>().enabled = false;
		drop.cameraTransform = camera.transform;
		float[,] pits = { { -5.33f, 16 }, { 5.33f, 16 }, { -4, 12 }, { 2.67f, 8 }, { -2.67f, 8 } };
		for (int pit = 0; pit < 5; pit++) {
			PentagramPit pentagramPit = Sphere<PentagramPit>(Create("Pit", pits[pit, 0], pits[pit, 1]), true);
			pentagramPit.highlight = Create("Highlight", 0, 0, pentagramPit.transform);
			pentagramPit.highlight.SetActive(false);
		}

		GameObject succubus = Create("Succubus", 0, 12, null, "Suc");
		succubus.SetActive(false);
		succubus.AddComponent<Animator>();
		SuccubusController boss = Sphere<SuccubusController>(succubus, false);
		boss.points = new[] { Create("Point", -6, 12).transform, Create("Point", 0, 6).transform, Create("Point", 6, 12).transform };
		boss.goat = goat.transform;
		boss.FireballPref = Create("Fireball", 0, 0);
		boss.FireballPref.SetActive(false);
		Sphere<Fireball>(boss.FireballPref, true);
		boss.Meteors = Create("Meteors", 0, 0);
		boss.Meteors.SetActive(false);
		for (int meteor = 0; meteor < 2; meteor++) {
			Sphere<Meteor>(Create("Meteor", meteor * .6f, 0, boss.Meteors.transform), false).gameObject.AddComponent<Rigidbody>();
		}
		boss.fireballCharge = Create("FireballCharge", 0, 0, succubus.transform).AddComponent<ParticleSystem>();
		boss.meteorCharge = Create("MeteorCharge", 0, 0, succubus.transform).AddComponent<ParticleSystem>();
		drop.succubus = succubus;

		StaticGame game = Create("StaticGame", 0, 0).AddComponent<StaticGame>();
		game.pentagram = pentagram;
		game.spawner = spawner;
		game.succubus = succubus;

		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length < 3) {
				continue;
			}
			Engine.SetInput(float.Parse(words[1]), float.Parse(words[2]), words.Contains("space") ? new[] { KeyCode.Space } : new KeyCode[0]);
			for (int frame = int.Parse(words[0]); frame > 0; frame--) {
				Engine.Step();
				if (Time.frameCount % 60 == 0) {
					Print(goatController, boss);
				}
			}
		}
	}

	static void Print(GoatController goat, SuccubusController succubus) {
		var villagers = Engine.objects.Select(obj => obj.GetComponent<VillagerController>()).Where(villager => villager && villager.gameObject.activeInHierarchy && villager.GetState() != null);
		Console.WriteLine("{0,3}s goat {1} {2} HP {3} | villagers {4}{5}", Time.frameCount / 60, goat.transform.position, goat.GetState(), goat.HP,
			string.Join(", ", villagers.GroupBy(villager => villager.GetState()).Select(group => group.Key + " " + group.Count())),
			succubus.gameObject.activeInHierarchy ? " | succubus " + succubus.GetState() + " " + succubus.transform.position : "");
	}
}

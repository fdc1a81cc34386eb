using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the engine's static scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test joins the few objects it needs as the scene does, then drives them with input and frames.
/// </summary>
public class GameTests {
	public GameTests() {
		Engine.Clear();
		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>();
	}

	internal static void Run(int frames, float horizontal = 0, float vertical = 0, params KeyCode[] keys) {
		Engine.SetInput(horizontal, vertical, keys);
		for (int frame = 0; frame < frames; frame++) {
			Engine.Step();
		}
	}

	static Transform Point(float x, float y, float z) {
		Transform point = new GameObject("Point").transform;
		point.position = new Vector3(x, y, z);
		return point;
	}

	static GoatController Goat(float z) {
		GameObject goat = new GameObject("Goat") { tag = "Goat" };
		goat.transform.position = new Vector3(0, 0, z);
		goat.AddComponent<Rigidbody>().useGravity = false;
		goat.AddComponent<Animator>();
		goat.AddComponent<SphereCollider>();
		GoatController controller = goat.AddComponent<GoatController>();
		controller.lifeBar = new GameObject("LifeBar").AddComponent<Image>();
		controller.attackBar = new GameObject("AttackBar").AddComponent<Image>();
		return controller;
	}

	static VillagerController Villager(Transform position, Transform goal) {
		GameObject villager = new GameObject("Villager") { tag = "Villager" };
		villager.transform.position = position.position;
		villager.AddComponent<Animator>();
		villager.AddComponent<NavMeshAgent>();
		villager.AddComponent<SphereCollider>();
		VillagerController controller = villager.AddComponent<VillagerController>();
		controller.goal = goal ?? villager.transform;
		return controller;
	}

	static SuccubusController Succubus(float z, Transform goat, params Transform[] points) {
		GameObject succubus = new GameObject("Succubus") { tag = "Suc" };
		succubus.SetActive(false);
		succubus.transform.position = new Vector3(0, 0, z);
		succubus.AddComponent<Animator>();
		succubus.AddComponent<SphereCollider>();
		SuccubusController controller = succubus.AddComponent<SuccubusController>();
		controller.points = points;
		controller.goat = goat;
		controller.fireballCharge = controller.meteorCharge = succubus.AddComponent<ParticleSystem>();
		succubus.SetActive(true);
		return controller;
	}

	static GameObject Trigger<T>(Transform position, float radius) where T : Component {
		GameObject trigger = position.gameObject;
		SphereCollider area = trigger.AddComponent<SphereCollider>();
		area.isTrigger = true;
		area.radius = radius;
		trigger.AddComponent<T>();
		return trigger;
	}

	[Fact]
	public void GoatWalksFacingItsWayAndIdlesWhenInputStops() {
		GoatController goat = Goat(0);
		Run(31, 1, 0);
		Assert.Equal(GoatController.MyState.Move, goat.GetState());
		Assert.InRange(goat.transform.position.x, 1.45f, 1.55f);
		Assert.True(goat.transform.forward.x > .99f);
		Run(1);
		Assert.Equal(GoatController.MyState.Idle, goat.GetState());
	}

	[Fact]
	public void ChargedHeadButtLungesThenWaitsForTheCooldown() {
		GoatController goat = Goat(0);
		Run(40, 0, 0, KeyCode.Space);
		Assert.Equal(GoatController.MyState.Charge, goat.GetState());
		Assert.Equal(1, goat.attackBar.fillAmount);
		Run(30);
		Assert.InRange(goat.transform.position.z, 8.5f, 9.5f);
		Assert.Equal(Color.red, goat.attackBar.color);
		Assert.Equal(GoatController.MyState.Idle, goat.GetState());
		Run(60, 0, 0, KeyCode.Space);
		Assert.Equal(GoatController.MyState.Idle, goat.GetState());
		Run(240);
		Run(1, 0, 0, KeyCode.Space);
		Assert.Equal(GoatController.MyState.Charge, goat.GetState());
		Run(1);
		Assert.Equal(GoatController.MyState.Idle, goat.GetState());
	}

	[Fact]
	public void DamageSetsTheLifeBar() {
		GoatController goat = Goat(0);
		goat.HP -= 30;
		Assert.Equal(.7f, goat.lifeBar.fillAmount);
	}

	[Fact]
	public void LungeStunsAndPushesAVillagerAndKnocksDownTheSuccubus() {
		GoatController goat = Goat(0);
		VillagerController villager = Villager(Point(0, 0, 3), null);
		SuccubusController succubus = Succubus(8, goat.transform, Point(0, 0, 0));
		succubus.maxSpeed = 0;
		Run(40, 0, 0, KeyCode.Space);
		Run(90);
		Assert.Equal(VillagerController.MyState.stun, villager.GetState());
		Assert.True(villager.transform.position.z > 4.5f);
		Assert.Equal(SuccubusController.succubusStates.KnockDown, succubus.GetState());
	}

	[Fact]
	public void CameraClosesOnItsTarget() {
		CamFolower camera = new GameObject("Camera").AddComponent<CamFolower>();
		camera.Target = Point(0, 0, 10);
		camera.maxSpeed = 5;
		Run(60);
		Assert.InRange(camera.transform.position.z, 4.9f, 5.1f);
		Run(120);
		Assert.InRange(camera.transform.position.z, 9, 10);
	}

	[Fact]
	public void SpawnerSpawnsAtAlternatePointsUpToMaxAliveCount() {
		SpawnScript spawner = new GameObject("Spawner").AddComponent<SpawnScript>();
		spawner.villagerChaseGoal = Point(0, 0, 50).gameObject;
		spawner.original = Villager(Point(0, 0, 0), null).gameObject;
		spawner.original.SetActive(false);
		spawner.SpawnPoint1 = Point(10, 0, 0);
		spawner.SpawnPoint2 = Point(-10, 0, 0);
		spawner.spawnDelay = 1;
		spawner.maxAliveCount = 3;
		List<(int, float)> spawns = new List<(int, float)>();
		for (int frame = 1; frame <= 240; frame++) {
			Run(1);
			foreach (GameObject villager in Engine.objects.Where(obj => obj.activeInHierarchy && obj.GetComponent<VillagerController>())) {
				if (villager.GetComponent<VillagerController>().GetState() == null) {
					spawns.Add((frame, villager.transform.position.x));
				}
			}
		}
		Assert.Equal(new[] { (1, 10f), (61, -10f), (121, 10f) }, spawns);
	}

	[Fact]
	public void VillagerChasesAttacksAndChasesAgain() {
		GoatController goat = Goat(0);
		VillagerController villager = Villager(Point(10, 0, 0), goat.transform);
		Run(60);
		Assert.Equal(VillagerController.MyState.Chase, villager.GetState());
		Assert.True(villager.transform.position.x < 7);
		while (!VillagerController.MyState.Attack.Equals(villager.GetState())) {
			Run(1);
		}
		Assert.Equal(90, goat.HP);
		int frames = 0;
		for (; VillagerController.MyState.Attack.Equals(villager.GetState()); frames++) {
			Run(1);
		}
		Assert.Equal(VillagerController.MyState.Chase, villager.GetState());
		Assert.InRange(frames, 120, 122);
	}

	[Fact]
	public void PitLocksOneVillagerAndShowsItsHighlight() {
		new GameObject("Game").AddComponent<StaticGame>();
		PentagramPit pit = Trigger<PentagramPit>(Point(0, 0, 0), .5f).GetComponent<PentagramPit>();
		pit.highlight = new GameObject("Highlight");
		pit.highlight.SetActive(false);
		Transform goal = Point(-20, 0, 0);
		VillagerController first = Villager(Point(3, 0, 0), goal);
		VillagerController second = Villager(Point(5, 0, 0), goal);
		Run(120);
		Assert.Equal(VillagerController.MyState.Lock, first.GetState());
		Assert.True(pit.highlight.activeInHierarchy);
		Assert.Equal(VillagerController.MyState.Chase, second.GetState());
		Assert.True(second.transform.position.x < -1);
	}

	[Fact]
	public void FifthCaptureStopsTheSpawnerAndDropsThePentagram() {
		StaticGame game = new GameObject("Game").AddComponent<StaticGame>();
		game.spawner = new GameObject("Spawner").AddComponent<SpawnScript>();
		game.spawner.maxAliveCount = 0;
		game.pentagram = new GameObject("Pentagram");
		game.pentagram.AddComponent<Animator>();
		Pentagram pentagram = game.pentagram.AddComponent<Pentagram>();
		GameObject trigger = new GameObject("Trigger") { tag = "PentagramTrigger" };
		trigger.transform.parent = game.pentagram.transform;
		SphereCollider sphere = trigger.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.enabled = false;
		Transform obstacle = Point(0, 0, 0);
		obstacle.parent = game.pentagram.transform;
		obstacle.gameObject.AddComponent<NavMeshObstacle>().enabled = false;
		pentagram.cameraTransform = Point(0, 10, 0);
		pentagram.succubus = new GameObject("Succubus");
		pentagram.succubus.SetActive(false);
		VillagerController villager = Villager(Point(2.5f, 0, 0), null);
		Run(1);
		for (int capture = 0; capture < 5; capture++) {
			game.captureVillager();
		}
		Run(30);
		Assert.False(game.spawner.enabled);
		Assert.NotEqual(VillagerController.MyState.Dead, villager.GetState());
		Assert.False(pentagram.succubus.activeInHierarchy);
		Run(165);
		Assert.True(sphere.radius > 2.5f);
		Assert.Equal(VillagerController.MyState.Dead, villager.GetState());
		Assert.True(pentagram.succubus.activeInHierarchy);
	}

	[Fact]
	public void SuccubusWalksCastsAndWalksAgain() {
		GoatController goat = Goat(-10);
		SuccubusController succubus = Succubus(0, goat.transform, Point(0, 0, 20), Point(0, 0, 3));
		succubus.FireballPref = Trigger<Fireball>(Point(0, 0, 0), .5f);
		succubus.FireballPref.SetActive(false);
		succubus.Meteors = new GameObject("Meteors");
		succubus.Meteors.SetActive(false);
		while (SuccubusController.succubusStates.Walk.Equals(succubus.GetState())) {
			Run(1);
		}
		Run(180);
		GameObject cast = Engine.objects.Last(obj => obj.activeInHierarchy);
		if (SuccubusController.succubusStates.Fireball.Equals(succubus.GetState())) {
			Assert.Equal(succubus.transform.position.z, cast.transform.position.z);
			Run(1);
			Assert.True(cast.transform.position.z < succubus.transform.position.z);
		} else {
			Assert.Equal("Meteors(Clone)", cast.name);
			Assert.Equal(new Vector3(0, 20, -10), cast.transform.position);
		}
		Run(120);
		Assert.Equal(SuccubusController.succubusStates.Walk, succubus.GetState());
		while (SuccubusController.succubusStates.Walk.Equals(succubus.GetState())) {
			Run(1);
		}
		Run(180);
		succubus.Setknock();
		Run(179);
		Assert.Equal(SuccubusController.succubusStates.KnockDown, succubus.GetState());
		Run(1);
		Assert.Equal(SuccubusController.succubusStates.Walk, succubus.GetState());
	}

	[Fact]
	public void FireballHitsTheGoatOrIsRemovedAtItsTarget() {
		GoatController goat = Goat(2);
		Fireball hit = Trigger<Fireball>(Point(0, 0, 0), .5f).GetComponent<Fireball>();
		hit.SetTarget(new Vector3(0, 0, 10));
		Fireball miss = Trigger<Fireball>(Point(5, 0, 0), .5f).GetComponent<Fireball>();
		miss.SetTarget(new Vector3(5, 0, 1));
		Run(60);
		Assert.Equal(0, goat.HP);
		Assert.True(hit == null);
		Assert.True(miss == null);
	}

	[Fact]
	public void FallingMeteorHitsTheGoat() {
		GoatController goat = Goat(0);
		GameObject meteor = Point(0, 3, 0).gameObject;
		meteor.AddComponent<Rigidbody>();
		meteor.AddComponent<SphereCollider>();
		meteor.AddComponent<Meteor>();
		Run(60);
		Assert.Equal(50, goat.HP);
		Assert.True(meteor == null);
	}

	[Fact]
	public void LavaBurnsAtOnceThenEverySecondUntilTheGoatLeaves() {
		GoatController goat = Goat(0);
		Trigger<Lava>(Point(0, 0, 0), 1);
		Run(1);
		Assert.Equal(90, goat.HP);
		Run(60);
		Assert.Equal(80, goat.HP);
		goat.transform.position = new Vector3(5, 0, 0);
		Run(120);
		Assert.Equal(80, goat.HP);
	}

	[Fact]
	public void SecondSoundManagerReplacesTheFirst() {
		SoundManager first = SoundManager.instance;
		GameObject sound = new GameObject("SoundManager");
		sound.AddComponent<AudioSource>();
		SoundManager second = sound.AddComponent<SoundManager>();
		Run(1);
		Assert.Same(second, SoundManager.instance);
		Assert.True(first == null);
	}
}

// The level scene that the Unity editor would hold, built in code: every script on its object with its inspector fields set.
// No art: meshes, sounds and UI are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class Level {

	/// <summary>
	/// The scene root made by Load; Unload destroys it, and with it every object below.
	/// </summary>
	static GameObject root;

	/// <summary>
	/// Parents first, then sets the local position, so x, y and z are relative to the parent:
	/// heddog at (0, 1, 1) under a bot at (0, 0, 3) ends at (0, 1, 4) in the world.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x = 0f, float y = 0f, float z = 0f, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Make<T> (string name, Transform parent, float x = 0f, float y = 0f, float z = 0f, string tag = "Untagged") where T : Component, new() {
		return Make(name, parent, x, y, z, tag).AddComponent<T>();
	}

	/// <summary>
	/// Adds a sphere of the given radius; the engine reports only pairs where at least one side is
	/// a trigger, so two solid spheres never meet.
	/// </summary>
	static Collider Reach (GameObject g, float radius, bool isTrigger) {
		Collider c = g.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = isTrigger;
		return c;
	}

	/// <summary>
	/// Each bar has a maximum of 100, an Indicator child carrying an Image, and a Back child.
	/// </summary>
	static Bar MakeBar (string name, Transform parent, Color color) {
		Bar bar = Make<Bar>(name, parent);
		bar.pmax = 100;
		bar.barColor = color;
		bar.BarIndicator = Make("Indicator", bar.transform);
		bar.BarIndicator.AddComponent<Image>();
		bar.BarBack = Make("Back", bar.transform);
		return bar;
	}

	// An animal as the prefabs hold it: its kind from its name, a head (heddog) and ten health pips.
	static BotController MakeAnimal (string name, Transform parent, float x, float z, string tag) {
		BotController bot = Make<BotController>(name, parent, x, 0f, z, tag);
		bot.gameObject.AddComponent<Animation>();
		Reach(bot.gameObject, 1f, false);
		bot.speedAnimal = 1f;
		bot.healthMax = 10;
		bot.distToFollow = 30f;
		bot.distToAttack = 3f;
		bot.heddog = Make("heddog", bot.transform, 0f, 1f, 1f);
		// The pips sit 2 above the bot and point back to it through botc.
		HealthIndicator pips = Make<HealthIndicator>("HealthIndicator", bot.transform, 0f, 2f, 0f);
		pips.botc = bot;
		pips.ind = new GameObject[10];
		pips.indb = new GameObject[10];
		// Each ind and indb pair shares an x offset, stepping by 0.1, so the tenth pair sits at
		// 0.9; both arrays get ten entries, as many as healthMax.
		for (int i = 0; i < 10; i++) {
			pips.ind[i] = Make("ind", pips.transform, i * 0.1f);
			pips.indb[i] = Make("indb", pips.transform, i * 0.1f);
		}
		return bot;
	}

	// Builds the scene under an inactive root, then activates it, so that every Awake finds what it looks up.
	public static PlayerController Load () {
		root = new GameObject("Level");
		// While the root is inactive, AddComponent on anything below it wakes nothing until
		// root.SetActive(true).
		root.SetActive(false);
		Transform r = root.transform;

		GameObject player = Make("Player", r, 0f, 0f, 0f, "playercat");
		player.AddComponent<Rigidbody>();
		Reach(player, 0.5f, false);
		Make<Animation>("MeshPlayer", player.transform);
		// The trigger sits 1.5 ahead of the player. Because it is the player's child, it is never
		// paired with the player's own collider, since the engine skips parent and child.
		PlayerTriggerCollider ptc = Make<PlayerTriggerCollider>("PlayerTrigger", player.transform, 0f, 0f, 1.5f);
		Reach(ptc.gameObject, 1.5f, true);

		GameObject manager = Make("GameManager", r);
		// GameManager and PlayerController share this object; Program finds the manager through
		// plc.GetComponent, which depends on that.
		GameManager gm = manager.AddComponent<GameManager>();
		gm.PL = player;
		PlayerController plc = manager.AddComponent<PlayerController>();
		plc.player = player;
		plc.PTC = ptc;
		plc.turnSpeed = 2f;
		plc.attackSpeed = 10f;
		plc.jumpSpeed = 2f;
		// These three markers are children of the player, so they move and turn with it; L1TR and
		// L2TR below hang from the root instead and stay put.
		plc.trJump = Make("trJump", player.transform, 0f, 2f, 3f).transform;
		plc.trForward = Make("trForward", player.transform, 0f, 0f, 1f).transform;
		plc.trCenter = Make("trCenter", player.transform).transform;
		plc.L1TR = Make("L1TR", r).transform;
		plc.L2TR = Make("L2TR", r, 100f, -11f, 0f).transform;
		// The chained assignment gives all three maxima 100.
		plc.healthMax = plc.energyMax = plc.foodMax = 100;

		// A plain object with no Canvas component, serving only as the parent of the UI.
		Transform ui = Make("Canvas", r).transform;
		plc.barHealth = MakeBar("BarHealth", ui, new Color(1f, 0f, 0f, 1f));
		plc.barEnergy = MakeBar("BarEnergy", ui, new Color(1f, 1f, 0f, 1f));
		plc.barFood = MakeBar("BarFood", ui, new Color(0f, 1f, 0f, 1f));
		MakeBar("BarOO", ui, new Color(0f, 0f, 1f, 1f));
		plc.barHealthE = MakeBar("BarHealthE", ui, new Color(1f, 0f, 0f, 1f));
		plc.barEnergyE = MakeBar("BarEnergyE", ui, new Color(1f, 1f, 0f, 1f));
		plc.barFoodE = MakeBar("BarFoodE", ui, new Color(0f, 1f, 0f, 1f));
		plc.counterXP = Make<Text>("counterXP", ui);
		plc.counterLEVEL = Make<Text>("counterLEVEL", ui);
		plc.winXP = Make<Text>("winXP", ui);
		plc.evolveXP = Make<Text>("evolveXP", ui);
		plc.TEXTMISS = Make<Text>("TEXTMISS", ui);
		plc.textmission = Make<Text>("textmission", ui).gameObject;
		// Both fades start as fully transparent red (alpha 0).
		foreach (string name in new string[] { "FadeRed", "FadeRedOO" }) {
			FadeRed fade = Make<FadeRed>(name, ui);
			fade.gameObject.AddComponent<Image>();
			fade.color = new Color(1f, 0f, 0f, 0f);
			fade.intensity = 0.5f;
			fade.speed = 1f;
		}
		Make<GUITexture>("SingleJoyBack", ui);
		Make("GameMenu", ui);
		Make("btnMis", ui);
		plc.btnFood = Make("btnFood", ui);
		// btnFood and swimBtn start hidden.
		plc.btnFood.SetActive(false);
		plc.swimBtn = Make("swimBtn", ui);
		plc.swimBtn.SetActive(false);
		// AddComponent<RectTransform> replaces the object's Transform in place under the Canvas;
		// CreateOnAwake is then added to the same object.
		Make("Joystick", ui, 5f, 5f).AddComponent<RectTransform>().gameObject.AddComponent<CreateOnAwake>();
		plc.tutorials = new GameObject[9];
		for (int i = 0; i < 9; i++) {
			plc.tutorials[i] = Make("Tutorial" + i, ui);
			// Only Tutorial0 is active, so when the root wakes, Tutorial1 to Tutorial8 get no
			// Awake until something activates them.
			plc.tutorials[i].SetActive(i == 0);
		}
		plc.tutorials[0].AddComponent<TutorSc>();

		// Tree at 20 and Rock at 300 from the origin lie on either side of dist 100.
		optimizeLOD lod = Make<optimizeLOD>("Camera", r);
		lod.gameObject.AddComponent<CameraSetPos>();
		lod.on = true;
		lod.dist = 100f;
		Make("Tree", r, 0f, 0f, 20f, "dino");
		Make("Rock", r, 0f, 0f, 300f, "dino");

		Transform bots = Make("_Bots", r).transform;
		// The live zebra starts 3 ahead of the player and 1.5 from PlayerTrigger, below their
		// radii sum of 1 + 1.5 = 2.5, so the first Step sends OnTriggerEnter. The player's own
		// sphere is solid like the zebra's and is never reported.
		MakeAnimal("BotZebra", bots, 0f, 3f, "Animal");
		foreach (Vector3 p in new Vector3[] { new Vector3(-40f, 0f, 0f), new Vector3(0f, 0f, 50f), new Vector3(100f, -101f, 0f) }) {
			SpawnBot spawn = Make<SpawnBot>("SpawnBot", r, p.x, p.y, p.z);
			spawn.gameObject.AddComponent<MeshRenderer>();
			spawn.gameObject.AddComponent<MeshFilter>();
		}
		GameObject prefabs = Make("Prefabs", r);
		// Prefabs stays inactive, so its animals never wake or update, Find and
		// FindGameObjectsWithTag skip them, and their colliders are left out of trigger checks;
		// each animal itself is active, so a clone from Instantiate, which has no parent, wakes at
		// once.
		prefabs.SetActive(false);
		foreach (string name in new string[] { "BotCrocodile", "BotHippo", "BotRhino", "BotZebra", "BotCheetah", "BotFish" }) {
			// Each animal is registered in Resources under its own name; only BotFish gets the
			// food tag. The live BotZebra shares its name with this one, but GameObject.Find skips
			// the inactive copy.
			Resources.Register(name, MakeAnimal(name, prefabs.transform, 0f, 0f, name == "BotFish" ? "food" : "Animal").gameObject);
		}

		GameObject car = Make("Car", r, -20f, 0f, 10f, "car");
		car.AddComponent<CARCOL>();
		Reach(car, 1f, false);
		// The trigger, radius 4, is 10 from the car (radius 1), beyond 4 + 1 = 5, and 20 from the
		// player, so nothing touches it at start.
		CarTrigger carTrigger = Make<CarTrigger>("CarTrigger", r, -20f, 0f, 0f);
		Reach(carTrigger.gameObject, 4f, true);
		carTrigger.car = car;
		carTrigger.carm = new GameObject[] { Make("CarBody", car.transform), Make("CarWheels", car.transform) };
		foreach (GameObject mesh in carTrigger.carm) {
			mesh.AddComponent<MeshRenderer>();
		}
		RotateOnTriggerEnter box = Make<RotateOnTriggerEnter>("Box", r, 10f, 0f, 0f);
		box.gameObject.AddComponent<Rigidbody>();
		Reach(box.gameObject, 1f, true);
		// BotBorder and DeadForAnimal are triggers of radius 2 at 30 and about 42 from the origin,
		// clear of the player at start.
		Reach(Make("BotBorder", r, 0f, 0f, -30f, "BotBorder"), 2f, true);
		Reach(Make("DeadForAnimal", r, 30f, 0f, -30f, "DeadForAnimal"), 2f, true);
		Make<DeadAnimal>("DeadAnimal", r, 30f, 0f, 30f);
		foreach (string sound in new string[] { "soundPlayerAttack", "soundDamage", "soundDamage2", "soundDamage3", "soundEat", "soundJump",
			"soundWin", "soundCoin", "soundDie", "soundDieStag", "soundAttackStag" }) {
			// Each sound is an AudioSource on its own object named after it.
			Make<AudioSource>(sound, r);
		}

		// Activation wakes depth-first in creation order: each object's components, then its
		// children. So the Player's scripts wake before GameManager, and GameManager before
		// PlayerController.
		root.SetActive(true);
		return plc;
	}

	// Unloads the scene: every object is destroyed, and GameManager saves the player's data.
	public static void Unload () {
		// Destroy goes children first, and only components that were woken get OnDestroy, so the
		// prefab animals' scripts get none.
		Object.Destroy(root);
	}
}

/*
 * Tests the animal bots in a live level scene: each test loads a level through SceneTest, then
 * spawns, moves or hurts animals by setting their fields. It steps the engine frame by frame with
 * Frames and checks names, tags, animations, counters and the player's XP and health. Load must
 * come before Spawn, Zebra or Find, because those look objects up in the loaded scene. Each Load
 * uses a fresh save file and seeds the random generator with 1, so spawn timing repeats from run
 * to run.
 */
using UnityEngine;
using Xunit;

public class AnimalTests : SceneTest {

	/// <summary>
	/// Resources.Load returns a plain Object, so the instantiated copy is cast to GameObject. The
	/// copy is put under the scene's "_Bots" object, like the animals the scene spawns itself. The
	/// result is null if the prefab has no BotController.
	/// </summary>
	BotController Spawn (string name, Vector3 position) {
		GameObject bot = (GameObject)Object.Instantiate(Resources.Load(name), position, Quaternion.identity);
		bot.transform.SetParent(Find<Transform>("_Bots"));
		return bot.GetComponent<BotController>();
	}

	[Fact]
	public void AnimalsTakeTheirKindFromTheNameAndWalkRunAndIdle () {
		Load(3);
		BotController hippo = Spawn("BotHippo", new Vector3(10f, 0f, 0f));
		// An instantiated copy gets the "(Clone)" suffix, yet botType is still expected to match
		// the hippo's kind.
		Assert.Equal("BotHippo(Clone)", hippo.name);
		Assert.Equal(2, hippo.botType);
		Assert.True(hippo.GetComponent<Animation>().IsPlaying("walk"));
		Zebra().speedAnimal = 0f;
		bool[] seen = new bool[3];
		// Only states below 3 fit the seen array. The loop ends once all three have shown up, or
		// after 5000 frames, which is 100 seconds of 0.02-second steps.
		for (int i = 0; i < 5000 && !(seen[0] && seen[1] && seen[2]); i++) {
			Frames(1);
			if (Zebra().state < 3) {
				seen[Zebra().state] = true;
			}
		}
		Assert.Equal(new[] { true, true, true }, seen);
	}

	[Fact]
	public void BordersTurnAnimalsBackAndDeadForAnimalRemovesThem () {
		Load(3);
		BotController bot = Spawn("BotRhino", Find<Transform>("BotBorder").position);
		bot.healthCurrent = 5;
		Frames(1);
		// The third argument makes the comparison to one decimal place.
		Assert.Equal(180f, bot.transform.rotation.eulerAngles.y, 1);
		Assert.Equal(5, bot.healthMax);
		Assert.False(bot.agressive);
		bot.transform.position = Find<Transform>("DeadForAnimal").position;
		// 160 frames are 3.2 seconds. The XP check shows that this removal does not count as a
		// kill.
		Frames(160);
		// Unity's overloaded == reports a destroyed object as null, while the C# reference itself
		// stays non-null, so Assert.Null would not work here.
		Assert.True(bot == null);
		Assert.Equal(0, gm.playerInfo.XP);
	}

	[Fact]
	public void AnimalsFarFromThePlayerAreRemoved () {
		Load(3);
		Zebra().transform.position = new Vector3(0f, 0f, 110f);
		Frames(1);
		Assert.Null(GameObject.Find("BotZebra"));
	}

	[Fact]
	public void HurtAnimalsChaseAndBiteThePlayer () {
		Load(3);
		BotController zebra = Zebra();
		zebra.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		zebra.healthCurrent = 9;
		// The loop stops at the first bite, when the player's health leaves 25, or after 500
		// frames.
		for (int i = 0; i < 500 && plc.healthCurrent == 25; i++) {
			Frames(1);
		}
		Assert.True(zebra.agressive);
		Vector3 toPlayer = Player().position - zebra.transform.position;
		// The forward vector scaled to the distance lands on the player only if the zebra faces
		// the player exactly.
		Assert.True(Vector3.Distance(zebra.transform.forward * toPlayer.magnitude, toPlayer) < 0.01f);
		Assert.Equal(23, plc.healthCurrent);
		Assert.True(Find<FadeRed>("FadeRed").on);
		Assert.Equal(1, Find<AudioSource>("soundAttackStag").plays);
		Assert.True(zebra.GetComponent<Animation>().IsPlaying("getHit"));
	}

	[Fact]
	public void DeadAnimalsGiveXpAndZebrasBecomeFood () {
		Load(3);
		BotController zebra = Zebra();
		zebra.healthCurrent = 0;
		Frames(1);
		Assert.Equal(25, gm.playerInfo.XP);
		Assert.Equal(1, plc.counterZebra);
		Assert.Equal("food", zebra.tag);
		Assert.True(zebra.GetComponent<Animation>().IsPlaying("death"));
		// The zebra must still exist after 1500 steps of 0.02 seconds, which is 30 seconds, and
		// must be gone two steps later.
		Frames(1499);
		Assert.False(zebra == null);
		Frames(2);
		Assert.True(zebra == null);
		BotController rhino = Spawn("BotRhino", new Vector3(10f, 0f, 0f));
		rhino.healthCurrent = 0;
		Frames(1);
		Assert.Equal(1, plc.counterRhino);
		// The rhino keeps its "Animal" tag, so only the zebra is expected to turn into food.
		Assert.Equal("Animal", rhino.tag);
	}

	[Fact]
	public void SpawnPointsMakeAnimalsUnderBots () {
		Load(3);
		GameObject zebra = Zebra().gameObject;
		GameObject[] animals = { zebra };
		for (int i = 0; i < 3000 && animals.Length < 2; i++) {
			Frames(1);
			// The first zebra is filtered out, so the loop waits up to 3000 frames for some other
			// animal to appear.
			animals = System.Array.FindAll(GameObject.FindGameObjectsWithTag("Animal"), g => g != zebra);
		}
		// The names are checked without "(Clone)", so spawned animals are expected to carry their
		// plain prefab names.
		Assert.Contains(animals[0].name, new[] { "BotZebra", "BotCrocodile", "BotHippo", "BotRhino", "BotCheetah" });
		Assert.True(animals[0].transform.parent == Find<Transform>("_Bots"));
	}

	[Fact]
	public void NoSpawnFarFromThePlayerNorPastSevenAnimals () {
		Load(3);
		Player().position = new Vector3(500f, 0f, 500f);
		Frames(2000);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Animal"));
		Load(3);
		Zebra().speedAnimal = 0f;
		// Six frozen zebras are placed at z 14 through 84 next to the first one. That makes seven,
		// and the count must not grow over 2000 frames.
		for (int i = 1; i < 7; i++) {
			Spawn("BotZebra", new Vector3(-30f, 0f, i * 14f)).speedAnimal = 0f;
		}
		Frames(2000);
		Assert.Equal(7, GameObject.FindGameObjectsWithTag("Animal").Length);
	}

	[Fact]
	public void FishSpawnAtDeepPointsAsFood () {
		Load(2);
		for (int i = 0; i < 3000 && GameObject.Find("BotFish") == null; i++) {
			// The player is put back at L2TR on every frame until a fish appears.
			Player().position = plc.L2TR.position;
			Frames(1);
		}
		Assert.Equal("food", GameObject.Find("BotFish").tag);
		Assert.True(GameObject.Find("BotFish").transform.position.y < -99f);
	}

	[Fact]
	public void HealthPipsShowTheAnimalsHealthFacingTheCamera () {
		Load(3);
		// Once the first zebra is destroyed, the indicator is expected to attach to the new one.
		Object.Destroy(Zebra().gameObject);
		BotController zebra = Spawn("BotZebra", new Vector3(10f, 0f, 10f));
		zebra.healthCurrent = 5;
		Frames(1);
		HealthIndicator pips = Find<HealthIndicator>("HealthIndicator");
		Assert.True(pips.botc == zebra);
		Assert.True(pips.ind[0].transform.IsChildOf(zebra.transform));
		// ind and indb are expected to mirror each other: five shown pips for health 5, and five
		// shown in the other set.
		Assert.Equal(new[] { true, true, true, true, true, false, false, false, false, false }, System.Array.ConvertAll(pips.ind, g => g.activeSelf));
		Assert.Equal(new[] { false, false, false, false, false, true, true, true, true, true }, System.Array.ConvertAll(pips.indb, g => g.activeSelf));
		Vector3 camera = Find<Transform>("Camera").position;
		Vector3 facing = pips.transform.position + pips.transform.forward * Vector3.Distance(camera, pips.transform.position);
		Assert.True(Vector3.Distance(camera, facing) < 0.01f);
	}
}

/*
 * Tests the player controller and game manager on loaded levels. Each test sets stats or the
 * joystick, or calls an action method such as PlayerAttack, PlayerFood or BuyXP. It then steps
 * frames and checks stats, bars, animations, sound play counts and the saved player info. Load
 * starts a new save file, while Reload keeps the file, so whatever the previous level saved is
 * what the next load reads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest {

	[Fact]
	public void Level1StartsPausedOnTheIntroWithNewStats () {
		Load(1);
		Assert.Equal(GameState.Pause, gm.gameState);
		Assert.True(plc.tutorials[8].activeSelf);
		Assert.Equal("Find and kill zebra", plc.TEXTMISS.text);
		// BarOO is the only bar here that starts full at 100; the other three start at 25.
		Assert.Equal(new[] { 25, 25, 25, 100 }, new[] { plc.barHealth.pcur, plc.barEnergy.pcur, plc.barFood.pcur, Find<Bar>("BarOO").pcur });
		Assert.Equal(plc.L1TR.position, Player().position);
		gm.ChangeState("gameplay");
		Assert.Equal(GameState.gameplay, gm.gameState);
	}

	[Fact]
	public void EvenLevelsStartAtL2TrAndLevel8HidesTheMissionButton () {
		Load(2);
		Assert.Equal(GameState.gameplay, gm.gameState);
		Assert.Equal("Find and kill 2 hippopotamus", plc.TEXTMISS.text);
		Assert.True(Vector3.Distance(plc.L2TR.position, Player().position) < 0.1f);
		Load(8);
		Assert.Equal("YOU MUST SURVIVE!", plc.TEXTMISS.text);
		Assert.Null(GameObject.Find("btnMis"));
	}

	[Fact]
	public void JoystickMovesTurnsAndSpendsEnergy () {
		Load(3);
		gm.JoyPos = new Vector2(1f, 1f);
		// Joystick (1,1) held for 50 frames is one second of running.
		Frames(50);
		Assert.True(Player().position.magnitude > 3f);
		Assert.Equal(200f, Player().rotation.eulerAngles.y, 1);
		Assert.True(Find<Animation>("MeshPlayer").IsPlaying("run"));
		Assert.Equal(0.1f, Find<GUITexture>("SingleJoyBack").color.a);
		Assert.True(plc.energyCurrent < 25);
		// runSpeed is expected to follow energy. For example, energy 18 gives 18/9 + 8 = 10. The
		// 9f keeps the division in floating point.
		Assert.Equal(plc.energyCurrent / 9f + 8f, plc.runSpeed);
		// A smaller push is expected to give walking, and no push gives idling and a transparent
		// joystick backing.
		gm.JoyPos = new Vector2(0f, -0.5f);
		Frames(2);
		Assert.True(Find<Animation>("MeshPlayer").IsPlaying("walk"));
		gm.JoyPos = new Vector2(0f, 0f);
		int energy = plc.energyCurrent;
		Frames(50);
		Assert.True(Find<Animation>("MeshPlayer").IsPlaying("idle"));
		Assert.Equal(0f, Find<GUITexture>("SingleJoyBack").color.a);
		Assert.True(plc.energyCurrent > energy);
	}

	[Fact]
	public void AttackHurtsTheAnimalInReach () {
		Load(3);
		Assert.Equal("Animal", plc.PTC.coltag);
		plc.PlayerAttack();
		// One attack is expected to cost 5 energy, taking it from 25 to 20.
		Assert.Equal(20, plc.energyCurrent);
		Assert.Equal(5, Zebra().healthCurrent);
		Assert.Equal(1, Find<AudioSource>("soundPlayerAttack").plays);
		Assert.Equal(1, Find<AudioSource>("soundDamage2").plays + Find<AudioSource>("soundDamage3").plays);
		Assert.Equal(Player().forward * plc.attackSpeed, plc.player.GetComponent<Rigidbody>().velocity);
		Frames(1);
		Assert.True(Find<Animation>("MeshPlayer").IsPlaying("bite"));
		// An attack made right after the first one is expected not to hurt the zebra again.
		plc.PlayerAttack();
		Assert.Equal(5, Zebra().healthCurrent);
	}

	[Fact]
	public void FoodInReachIsEatenOnce () {
		Load(3);
		Assert.False(plc.btnFood.activeSelf);
		GameObject fish = (GameObject)Object.Instantiate(Resources.Load("BotFish"), plc.PTC.transform.position, Quaternion.identity);
		fish.transform.SetParent(GameObject.Find("_Bots").transform);
		// The fish is renamed after Instantiate so that it has no "(Clone)" suffix.
		fish.name = "BotFish";
		Frames(2);
		Assert.True(plc.btnFood.activeSelf);
		plc.PlayerFood();
		Frames(1);
		// Eating is expected to take health and energy from 25 to 30 and food from 25 to 35.
		Assert.Equal(new[] { 30, 30, 35, 1 }, new[] { plc.healthCurrent, plc.energyCurrent, plc.foodCurrent, plc.counterFish });
		Assert.True(fish == null);
		Assert.False(plc.btnFood.activeSelf);
		Frames(60);
		// With the fish gone, this second call is expected to play no second eating sound.
		plc.PlayerFood();
		Frames(1);
		Assert.Equal(1, Find<AudioSource>("soundEat").plays);
	}

	[Fact]
	public void JumpPushesTowardTrJumpOnceUntilItEnds () {
		Load(3);
		plc.PlayerJump();
		// A second jump in the same frame must not play a second sound.
		plc.PlayerJump();
		Frames(1);
		Assert.Equal(1, Find<AudioSource>("soundJump").plays);
		Vector3 push = (plc.trJump.position - Player().position) * plc.jumpSpeed * 0.7f;
		Assert.Equal(push, plc.player.GetComponent<Rigidbody>().velocity);
		// After 42 frames in all, 0.84 seconds, the jump has ended and can happen again.
		Frames(41);
		plc.PlayerJump();
		Assert.Equal(2, Find<AudioSource>("soundJump").plays);
	}

	[Fact]
	public void UnderWaterAirDrainsThenHealthAndRefillsOnTheSurface () {
		Load(2);
		Frames(40);
		Assert.Equal(98, plc.airCurrent);
		Assert.True(plc.swimBtn.activeSelf);
		Assert.Equal(100f, RenderSettings.fogEndDistance);
		Assert.True(Find<Animation>("MeshPlayer").IsPlaying("swim"));
		plc.airCurrent = 1;
		// Air runs out from 1 to 0, and health is then expected to drop from 25 to 23 within the
		// 36 frames.
		Frames(36);
		Assert.Equal(0, plc.airCurrent);
		Assert.Equal(23, plc.healthCurrent);
		Assert.True(Find<FadeRed>("FadeRedOO").on);
		Vector3 before = Player().position;
		plc.SwimSet(true);
		Frames(1);
		Assert.True(Player().position.z > before.z);
		gm.JoyPos = new Vector2(0f, 1f);
		// Holding the joystick up for 60 frames brings the player to the surface, where air
		// refills and the fog ends farther away.
		Frames(60);
		Assert.True(Player().position.y > -10.5f);
		Assert.True(plc.airCurrent > 0);
		Assert.False(plc.swimBtn.activeSelf);
		Assert.Equal(140f, RenderSettings.fogEndDistance);
	}

	[Fact]
	public void HungerTakesFoodThenHealthAndDeathLosesTheLevel () {
		Load(3);
		plc.foodCurrent = 1;
		// With food at 1, 201 frames are expected to empty it and then cost one point of health.
		Frames(201);
		Assert.Equal(0, plc.foodCurrent);
		Assert.Equal(24, plc.healthCurrent);
		plc.healthCurrent = 0;
		Frames(1);
		Assert.Equal(GameState.Lose, gm.gameState);
		Assert.Equal(1, Find<AudioSource>("soundDie").plays);
		// A loss is expected to reset the live stats and the saved PHEALTH, PENERGY and PFOOD
		// values to 25.
		Assert.Equal(new[] { 25, 25, 25, 25, 25, 25 }, new[] { plc.healthCurrent, plc.energyCurrent, plc.foodCurrent,
			gm.playerInfo.PHEALTH, gm.playerInfo.PENERGY, gm.playerInfo.PFOOD });
	}

	[Fact]
	public void XpRaisesThePlayerLevelAtEachStep () {
		Load(3);
		plc.SetXP(301);
		Frames(1);
		Assert.Equal(2, plc.GetPLEVEL());
		Assert.Equal(1, Find<AudioSource>("soundCoin").plays);
		Assert.Equal("301", plc.counterXP.text);
		Assert.Equal("2", plc.counterLEVEL.text);
		// A second frame keeps level 2, so the coin sound plays only once.
		Frames(1);
		Assert.Equal(2, plc.GetPLEVEL());
		plc.SetXP(2001);
		// Starting from level 2, four frames are expected to reach level 6.
		Frames(4);
		Assert.Equal(6, plc.GetPLEVEL());
		plc.SetXP(250);
		// UpdateXP is called directly, with no frame in between.
		plc.UpdateXP();
		Assert.Equal(25, plc.GetPLEVEL());
	}

	[Fact]
	public void KillingTheZebraWinsLevel1Once () {
		Load(1);
		gm.ChangeState("gameplay");
		plc.energyCurrent = 40;
		Zebra().healthCurrent = 0;
		Frames(2);
		Assert.Equal(GameState.Win, gm.gameState);
		Assert.Equal(2, gm.playerInfo.LevelCurrent);
		Assert.Equal(plc.barEnergy.pcur, plc.barEnergyE.pcur);
		Assert.Equal(plc.barEnergy.pcur, gm.playerInfo.PENERGY);
		Assert.Null(GameObject.Find("GameMenu"));
		Assert.Equal("XP 25", plc.winXP.text);
		// Five more frames must not advance LevelCurrent a second time, and the win sound plays
		// once.
		Frames(5);
		Assert.Equal(1, Find<AudioSource>("soundWin").plays);
		Assert.Equal(2, gm.playerInfo.LevelCurrent);
	}

	[Fact]
	public void Level6NeedsBothTargets () {
		Load(6);
		plc.counterZebra = 10;
		plc.counterRhino = 9;
		// With 10 zebras but only 9 rhinos, level 6 stays in play.
		Frames(1);
		Assert.Equal(GameState.gameplay, gm.gameState);
		plc.counterRhino = 10;
		Frames(1);
		Assert.Equal(GameState.Win, gm.gameState);
	}

	[Fact]
	public void BuyXpSpendsXpOnEvolveBarsUpToTheirMax () {
		Load(3);
		plc.barHealthE.SetCurrent(25);
		plc.barEnergyE.SetCurrent(100);
		plc.SetXP(170);
		plc.BuyXP("health");
		plc.BuyXP("energy");
		// Buying health and energy is expected to spend 50 XP in total, leaving 120 of 170.
		Assert.Equal(120, plc.GetXP());
		Assert.Equal(30, gm.playerInfo.PHEALTH);
		Assert.Equal("XP 120", plc.evolveXP.text);
		plc.BuyXP("food");
		plc.BuyXP("food");
		// The two food purchases are expected to take XP from 120 down to 20.
		Assert.Equal(20, plc.GetXP());
		Assert.Equal(5, plc.barFoodE.pcur);
	}

	[Fact]
	public void PauseStopsPlayUntilResumed () {
		Load(3);
		gm.ChangeState("Pause");
		gm.JoyPos = new Vector2(0f, 1f);
		Frames(10);
		// While paused, the joystick must not move the player from L1TR.
		Assert.Equal(plc.L1TR.position, Player().position);
		gm.ChangeState("gameplay");
		Frames(10);
		Assert.True(Player().position.z > 1f);
	}

	[Fact]
	public void WhatALevelEndsWithIsWhatTheNextLoads () {
		Load(1);
		gm.ChangeState("gameplay");
		Zebra().healthCurrent = 0;
		Frames(2);
		plc.BuyXP("energy");
		int energy = plc.barEnergyE.pcur;
		// Reload keeps the save file, so the energy bought after the win carries into level 2.
		Reload();
		Assert.Equal(2, gm.playerInfo.LevelCurrent);
		Assert.Equal(energy, plc.energyCurrent);
		plc.healthCurrent = 0;
		Frames(1);
		Reload();
		Assert.Equal(2, gm.playerInfo.LevelCurrent);
		Assert.Equal(new[] { 25, 25, 25 }, new[] { plc.healthCurrent, plc.energyCurrent, plc.foodCurrent });
	}

	[Fact]
	public void ADeathSavedWithNoHealthResetsStatsAndDropsAPlayerLevel () {
		Load(3);
		// The save values are written between Unload and Load, so the next load reads them.
		Level.Unload();
		PlayerPrefs.SetInt("PHEALTH", 0);
		PlayerPrefs.SetInt("PLEVEL", 4);
		plc = Level.Load();
		gm = plc.GetComponent<GameManager>();
		// A save with zero health is expected to reset the stats to 25 and take PLEVEL down from 4
		// to 3.
		Assert.Equal(new[] { 25, 25, 25, 3 }, new[] { plc.healthCurrent, plc.energyCurrent, plc.foodCurrent, gm.playerInfo.PLEVEL });
	}
}

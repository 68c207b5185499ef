/*
 * Tests the scene pieces around the player: bars, the red flash, cars, knock-up boxes, camera
 * culling, hints, markers and game states. Each test loads level 3, or level 8 for the last-level
 * win, through SceneTest. It then moves the player or camera, or calls a component's method
 * directly, and steps frames before checking.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest {

	[Fact]
	public void BarsClampToTheirMaxAndScaleTheIndicator () {
		Load(3);
		Bar bar = plc.barFoodE;
		bar.SetMax(50);
		// After SetMax(50), SetMax(0) is expected to leave the maximum at 50, since later values
		// clamp to 50.
		bar.SetMax(0);
		bar.SetCurrent(80);
		Assert.Equal(50, bar.pcur);
		bar.SetCurrent(-3);
		Assert.Equal(0, bar.pcur);
		bar.SetCurrent(25);
		// 25 out of a maximum of 50 is expected to scale the indicator to 0.5 on x.
		Assert.Equal(new Vector3(0.5f, 1f, 1f), bar.BarIndicator.transform.localScale);
		Assert.Equal(bar.barColor, bar.BarIndicator.GetComponent<Image>().color);
	}

	[Fact]
	public void RedFlashFadesOutOnlyDuringPlay () {
		Load(3);
		FadeRed fade = Find<FadeRed>("FadeRed");
		fade.StartFade();
		Assert.Equal(0.5f, fade.GetComponent<Image>().color.a);
		gm.ChangeState("Pause");
		// While paused, ten frames must leave alpha at 0.5.
		Frames(10);
		Assert.Equal(0.5f, fade.GetComponent<Image>().color.a);
		gm.ChangeState("gameplay");
		Frames(10);
		// Ten frames in play, 0.2 seconds, are expected to bring alpha from 0.5 down to 0.3.
		// Twenty more frames bring it to zero and switch the flash off.
		Assert.Equal(0.3f, fade.GetComponent<Image>().color.a, 3);
		Frames(20);
		Assert.Equal(0f, fade.GetComponent<Image>().color.a);
		Assert.False(fade.on);
	}

	[Fact]
	public void CarsMoveWhenThePlayerComesAndKillOnTouch () {
		Load(3);
		GameObject car = GameObject.Find("Car");
		// The car's renderers stay hidden until the player reaches the trigger.
		Assert.False(Find<CarTrigger>("CarTrigger").carm[0].GetComponent<Renderer>().enabled);
		Assert.NotNull(car.GetComponent<CARCOL>());
		Player().position = Find<Transform>("CarTrigger").position;
		Frames(1);
		Assert.True(car.transform.position.z > 10f);
		// Putting the player two units behind the car is expected to lose the level within two
		// frames.
		Player().position = car.transform.position - new Vector3(0f, 0f, 2f);
		Frames(2);
		Assert.Equal(GameState.Lose, gm.gameState);
	}

	[Fact]
	public void ObjectsAreKnockedUpOnce () {
		Load(3);
		Rigidbody box = Find<Rigidbody>("Box");
		Player().position = box.transform.position;
		Frames(1);
		Player().position = Vector3.up * 50f;
		Frames(1);
		Player().position = box.transform.position;
		Frames(1);
		// The player touches the box, moves away and touches it again, yet only a single knock is
		// expected to be applied.
		Assert.Equal(new Vector3(0f, 1400f, 0f), box.force);
		Assert.Equal(new Vector3(30000f, 0f, 0f), box.torque);
	}

	[Fact]
	public void TheCameraStartsAtThePlayerAndHidesFarObjects () {
		Load(3);
		Transform camera = Find<Transform>("Camera");
		Assert.Equal(Player().position + new Vector3(0f, 2f, 0f), camera.position);
		GameObject tree = GameObject.Find("Tree");
		Assert.Null(GameObject.Find("Rock"));
		camera.position = new Vector3(0f, 2f, 300f);
		// With the camera moved to z 300, the tree is expected to be hidden and the rock shown.
		Frames(2);
		Assert.False(tree.activeSelf);
		Assert.NotNull(GameObject.Find("Rock"));
	}

	[Fact]
	public void HintsScrollAwayThenGo () {
		Load(3);
		GameObject hint = plc.tutorials[0];
		// The hint stays put for 298 frames, about six seconds. It then scrolls up and is
		// destroyed 200 frames later.
		Frames(298);
		Assert.Equal(0f, hint.transform.localPosition.y);
		Frames(10);
		Assert.True(hint.transform.localPosition.y > 0f);
		Frames(200);
		Assert.True(hint == null);
	}

	[Fact]
	public void UiElementsStayAtTheirParentsCentre () {
		Load(3);
		Assert.Equal(new Vector3(0f, 0f, 0f), Find<RectTransform>("Joystick").localPosition);
	}

	[Fact]
	public void MarkersAndTheAdZoneHoldWhatTheyAreGiven () {
		Load(3);
		Assert.NotNull(Find<DeadAnimal>("DeadAnimal"));
		ADCVideoZone zone = new ADCVideoZone("vz1", default(ADCVideoZoneType));
		Assert.Equal("vz1", zone.zoneId);
	}

	[Fact]
	public void StatesGoByNameAndTheLastLevelIsKeptOnAWin () {
		Load(8);
		gm.ChangeState("Pause");
		Assert.Equal(GameState.Pause, gm.gameState);
		// A win on level 8 is expected to leave LevelCurrent at 8 rather than move it on.
		gm.Win();
		Assert.Equal(GameState.Win, gm.gameState);
		Assert.Equal(8, gm.playerInfo.LevelCurrent);
	}
}

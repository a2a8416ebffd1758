/*
 * Plays the game scene through text commands and checks story, hazards, interface and settings by
 * the state of named objects and by the lines the engine reports. Waits run on game time, so each
 * timing below is a window the scripts must meet, not an exact instant. Nightmare takes a house
 * skull and returns through the nightmare skull. Attack forces the ghost by cutting its countdown
 * short.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
	public GameTests() => Load("game");

	static Vector3 Position(string name) => Get(name).transform.position;

	[Fact]
	public void IntroHoldsInputUntilClosed()
	{
		// Input stays off during the intro. The close button is still hidden at 2 s but can be
		// tapped by 4.5 s. Closing it enables input and removes the intro canvas.
		Assert.False(Get<vp_FPInput>("Player").enabled);
		Do("wait 2");
		Assert.False(Get("CloseButton").activeSelf);
		Do("wait 2.5", "tap CloseButton");
		Assert.True(Get<vp_FPInput>("Player").enabled);
		Assert.Null(Get("IntroCanvas"));
	}

	[Fact]
	public void StartTriggerHintComesLateAndGoes()
	{
		Assert.Equal("Find the skulls in the house: 0/4", Get<Text>("Objective").text);
		// Inside the trigger the hint is absent at 1.5 s and present by 2.5 s. It is gone again by
		// 17.5 s, and the trigger has removed itself.
		Do("goto StartTrigger", "wait 1.5");
		Assert.Null(Get<Text>("Dialog").text);
		Do("wait 1");
		Assert.StartsWith("The house", Get<Text>("Dialog").text);
		Do("wait 15");
		Assert.Null(Get<Text>("Dialog").text);
		Assert.Null(Get("StartTrigger"));
	}

	[Fact]
	public void DoorsOpenAndCloseWithinReach()
	{
		Do("goto FrontDoor", "wait 3", "click FrontDoor");
		Seen("sound FrontDoor: door-open");
		Do("click FrontDoor");
		Seen("sound FrontDoor: door-close");
		// Five units behind the origin the door is out of reach, so this click must not open it;
		// only the first open is counted.
		Get<vp_FPController>("Player").SetPosition(new Vector3(0f, 1f, -5f));
		Do("click FrontDoor");
		Assert.Equal(1, Count("FrontDoor Open true"));
	}

	[Fact]
	public void FourSkullsOnDifferentSpots()
	{
		var skulls = Get("main").transform.GetComponentsInChildren<Transform>().Where(t => t.name == "Skull").ToArray();
		Assert.Equal(4, skulls.Length);
		var spots = Get("main").transform.GetComponentsInChildren<Transform>().Where(t => t.name.StartsWith("SkullSpot")).Select(t => t.position.ToString());
		// Intersect drops duplicate positions, so a result of 4 means each skull sits on a
		// different spot.
		Assert.Equal(4, skulls.Select(s => s.position.ToString()).Intersect(spots).Count());
	}

	[Fact]
	public void SkullOpensTheFirstNightmare()
	{
		Do("goto Skull", "click Skull");
		Assert.Equal(1, Get<RayManager>("Player").count);
		Seen("SkullParticles particles");
		// Blur comes on by 1.2 s. By 3.7 s the house is hidden, Nightmare1 is shown and the player
		// stands at the origin.
		Do("wait 1.2");
		Assert.True(Get<UnityStandardAssets.ImageEffects.BlurOptimized>("Main Camera").enabled);
		Do("wait 2.5");
		Assert.False(Get("main").activeSelf);
		Assert.True(Get("Nightmare1").activeSelf);
		Assert.Equal(Vector3.zero, Position("Player"));
		Assert.Equal("Find the skull to get out of here", Get<Text>("Objective").text);
		Do("wait 2");
		Assert.StartsWith("Where am I", Get<Text>("Dialog").text);
	}

	[Fact]
	public void NightmareSkullsBringThePlayerBack()
	{
		var spot = Get("Skull").transform.position;
		Nightmare();
		// Coming back leaves the player within 2 units of the skull taken, adds it to the
		// objective and enables the ghost AI. The fourth return raises the level to 1, loops the
		// chapel sound and speeds the camera shake.
		Assert.True((Position("Player") - spot).magnitude < 2f);
		Assert.Equal("Find the skulls in the house: 1/4", Get<Text>("Objective").text);
		Assert.True(Get<EvilnessaAI>("Player").enabled);
		Nightmare();
		Nightmare();
		Nightmare();
		Assert.Equal(1, Get<EvilnessaAI>("Player").evilnessaLevel);
		Assert.True(Get("FourSkulls").activeSelf);
		Assert.True(Get<AudioSource>("Chapel").loop);
		Assert.Equal(10f, Get<vp_FPCamera>("Main Camera").ShakeSpeed);
	}

	[Fact]
	public void KeysGoIntoAndOutOfTheFourthNightmare()
	{
		// U jumps straight into the fourth nightmare and Y leaves it, playing the chapel sound.
		Do("key U", "wait 4");
		Assert.True(Get("Nightmare4").activeSelf);
		Do("key Y", "wait 1.5");
		Assert.False(Get("Nightmare4").activeSelf);
		Assert.True(Get("main").activeSelf);
		Seen("sound Chapel: chapel");
	}

	[Fact]
	public void VodkaMakesThePlayerDrunkForAMinute()
	{
		Do("goto Vodka", "click Vodka", "wait 3");
		Seen("sound VodkaSound: drink");
		Assert.Null(Get("Vodka"));
		Assert.True(Get<AudioReverbFilter>("Main Camera").enabled);
		Assert.Equal("You are drunk. Wait until you sober up", Get<Text>("Objective").text);
		Assert.False(Get("RunButton").activeSelf);
		// While drunk, a click on a skull takes nothing and shows a refusal. After 60 s the
		// reverb, objective and run button return.
		Do("goto Skull", "click Skull");
		Assert.Equal(0, Get<RayManager>("Player").count);
		Assert.StartsWith("I can't", Get<Text>("Dialog").text);
		Do("wait 60");
		Assert.False(Get<AudioReverbFilter>("Main Camera").enabled);
		Assert.Equal("Find the skulls in the house: 0/4", Get<Text>("Objective").text);
		Assert.True(Get("RunButton").activeSelf);
	}

	[Fact]
	public void ChestEndsTheGameOnlyWithFourSkulls()
	{
		// With no skulls the chest stays empty. After four nightmares it fills and, by 3.2 s,
		// starts the ending with touch controls and input off.
		Do("goto Chest", "click Chest", "wait 4");
		Assert.False(Get("SkullsInChest").activeSelf);
		for (int i = 0; i < 4; i++) Nightmare();
		Do("goto Chest", "click Chest");
		Assert.True(Get("SkullsInChest").activeSelf);
		Do("wait 3.2");
		Assert.True(Get("Fire").activeSelf);
		Assert.True(Get("EndCanvas").activeSelf);
		Assert.False(Get("TouchControls").activeSelf);
		Assert.False(Get<vp_FPInput>("Player").enabled);
		Do("wait 25");
		Seen("EndText: ");
		Assert.True(Get("EndButton").activeSelf);
		Assert.Equal("Main menu", Get<Text>("EndButton").text);
		Assert.Equal(0f, Time.timeScale);
		// The end stops time and leaves the player facing EndTarget within 1°.
		Assert.True(Angle(Get("Player").transform.rotation * Vector3.forward, Position("EndTarget") - Position("Player")) < 1f);
	}

	EvilnessaAI Attack()
	{
		var ai = Get<EvilnessaAI>("Player");
		// Cutting the timer to 0.1 s lets the countdown run out within the 0.3 s wait, so the
		// ghost attacks at once.
		Do("enable Player EvilnessaAI");
		ai.timer = 0.1f;
		Do("wait 0.3");
		return ai;
	}

	[Fact]
	public void GhostAttackEndsInGameOver()
	{
		Attack();
		Assert.True(Get("Ghost").activeSelf);
		Assert.False(Get("PauseButton").activeSelf);
		Assert.True(Get("CloseEyesButton").activeSelf);
		Assert.False(Get<vp_FPInput>("Player").enabled);
		var view = Get("Main Camera").transform;
		// The camera is turned toward the ghost within 20°. Without closing the eyes, the scream
		// and death follow within 6 s.
		Assert.True(Angle(view.rotation * Vector3.forward, Position("Ghost") - view.position) < 20f);
		Do("wait 6");
		Seen("sound ScreamSound: scream");
		Assert.True(Get<vp_FPPlayerDamageHandler>("Player").Dead);
		Assert.True(Get("GameOver").activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void GhostCountdownFollowsLevelAndDrink()
	{
		var ai = Get<EvilnessaAI>("Player");
		Do("enable Player EvilnessaAI");
		ai.timer = 100f;
		Do("wait 1");
		Assert.InRange(ai.timer, 98.9f, 99.1f);
		ai.SetLevel(1);
		Do("wait 1");
		Assert.InRange(ai.timer, 96.9f, 97.1f);
		ai.Drink(true);
		Do("wait 1");
		Assert.InRange(ai.timer, 96.9f, 97.1f);
		ai.Drink(false);
		ai.SetLevel(2);
		Do("wait 1");
		Assert.InRange(ai.timer, 96.9f, 97.1f);
	}

	[Fact]
	public void ClosingEyesEndsTheAttack()
	{
		Assert.Equal("Close your eyes!", Get<Text>("CloseEyesButton").text);
		var ai = Attack();
		Do("wait 2.5", "tap CloseEyesButton", "wait 0.5");
		Assert.False(Get("Ghost").activeSelf);
		Assert.True(Get("PauseButton").activeSelf);
		Assert.True(Get<vp_FPInput>("Player").enabled);
		// Closing the eyes hides the ghost, gives input back and puts at least 120 s before the
		// next attack.
		Assert.True(ai.timer >= 120f);
		Do("wait 5");
		Assert.False(Get<vp_FPPlayerDamageHandler>("Player").Dead);
	}

	[Fact]
	public void ClosingEyesResetsTheEscapeWindow()
	{
		var ai = Attack();
		Do("wait 2.5");
		// PlusTine 2.5 s into the attack keeps the scream away for the next 2 s, yet it still
		// comes 1.5 s later.
		ai.PlusTine();
		Do("wait 2");
		Assert.Equal(0, Count("scream"));
		Do("wait 1.5");
		Seen("sound ScreamSound: scream");
	}

	[Fact]
	public void ChapelGhostShowsSometimesAndWatches()
	{
		// The ghost shows only sometimes, so the walk out of the chapel and back repeats up to 40
		// times until it appears.
		for (int i = 0; i < 40 && !Get("ChapelGhost").activeSelf; i++) Do("goto Chapel", "wait 0.1", "goto StartTrigger", "wait 0.1", "goto Chapel", "wait 0.1");
		Assert.True(Get("ChapelGhost").activeSelf);
		var head = Get("ChapelGhostHead").transform;
		// Its head faces the player within 1°, and leaving the chapel hides it.
		Assert.True(Angle(head.rotation * Vector3.forward, Position("Player") - head.position) < 1f);
		Do("goto StartTrigger", "wait 0.1");
		Assert.False(Get("ChapelGhost").activeSelf);
	}

	[Fact]
	public void ChapelHintsBeforeAndAfterFourSkulls()
	{
		Do("goto Chapel", "wait 0.1", "goto StartTrigger", "wait 0.1", "goto Chapel", "wait 0.1");
		// Repeat visits show the first hint only once. With four skulls the second hint replaces
		// it, also shown once over two visits.
		Assert.Equal(1, Count("Dialog: A chapel"));
		Get<RayManager>("Player").count = 4;
		Do("goto StartTrigger", "wait 0.1", "goto Chapel", "wait 0.1", "goto StartTrigger", "wait 0.1", "goto Chapel", "wait 0.1");
		Assert.Equal(1, Count("Dialog: The chest"));
	}

	[Fact]
	public void FallingReturnsToTheOriginKeepingTheView()
	{
		Do("key U", "wait 4", "click NightmareSkull");
		var view = Get("Main Camera").transform.eulerAngles;
		Do("goto FallTrigger", "wait 0.1");
		// A fall puts the player back at the origin with the camera angles unchanged, and a cube
		// dropped below the level returns to (0, 1.5, -4).
		Assert.Equal(Vector3.zero, Position("Player"));
		Assert.Equal(view.ToString(), Get("Main Camera").transform.eulerAngles.ToString());
		Seen("sound FallTrigger: fall");
		Get("Cube").transform.position = new Vector3(5f, -10f, 5f);
		Do("wait 0.1");
		Assert.Equal(new Vector3(0f, 1.5f, -4f), Position("Cube"));
	}

	[Fact]
	public void AmbienceStaysInTheHouseAndFollowsOutside()
	{
		// Inside the house the ambient sound is unparented and the reverb zone is on. Outside, the
		// sound rides on the player and the zone is off.
		Do("goto HouseTrigger");
		Assert.Null(Get("AmbientSound").transform.parent);
		Assert.True(Get("ReverbZone").activeSelf);
		Do("goto StartTrigger");
		Assert.Equal(Get("Player").transform, Get("AmbientSound").transform.parent);
		Assert.False(Get("ReverbZone").activeSelf);
	}

	[Fact]
	public void WaterSoundFollowsZWithinItsRange()
	{
		var controller = Get<vp_FPController>("Player");
		controller.SetPosition(new Vector3(0f, 1f, 50f));
		Do("wait 0.1");
		// The water sound keeps x at -30 and y at 0 and follows the player's z. That z stops at 50
		// when the player stands at 200.
		Assert.Equal(new Vector3(-30f, 0f, 50f), Position("WaterSound"));
		controller.SetPosition(new Vector3(0f, 1f, 200f));
		Do("wait 0.1");
		Assert.Equal(50f, Position("WaterSound").z);
	}

	[Fact]
	public void FlashlightSwitchesSlotAndIcon()
	{
		Do("tap FlashlightButton");
		// The button selects weapon slot 1 and swaps the icon between on and off.
		Assert.Equal(1, Get<vp_FPPlayerEventHandler>("Player").CurrentWeaponIndex.Get());
		Assert.Equal("flashlight-on", Get<Image>("FlashlightButton").sprite.name);
		Do("tap FlashlightButton");
		Assert.Equal("flashlight-off", Get<Image>("FlashlightButton").sprite.name);
	}

	[Fact]
	public void SprintDrainsStaminaThenRefills()
	{
		var bar = Get<Image>("RunIndicator");
		// After 5.1 s of sprint the bar is near half. Emptying it by 10.1 s ends the run with a
		// breath. Two seconds of rest refill it to 0.15–0.25, coloured as the red-to-green blend
		// at that fill.
		Do("hold RunButton", "wait 5.1");
		Assert.InRange(bar.fillAmount, 0.45f, 0.52f);
		Assert.True(CnInputManager.GetButton("Run"));
		Do("wait 5");
		Seen("sound BreathSound: breath");
		Assert.False(CnInputManager.GetButton("Run"));
		Do("release RunButton", "wait 2");
		Assert.InRange(bar.fillAmount, 0.15f, 0.25f);
		Assert.Equal(Color.Lerp(new Color(1f, 0f, 0f), new Color(0f, 1f, 0f), bar.fillAmount).ToString(), bar.color.ToString());
	}

	[Fact]
	public void PauseStopsTimeAndSounds()
	{
		// Pausing plays the Pause animation, stops time and pauses the ambient sound; resuming
		// restores both.
		Do("tap PauseButton");
		Seen("PauseMenu animation Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Get<AudioSource>("AmbientSound").isPlaying);
		Do("tap ResumeButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Get<AudioSource>("AmbientSound").isPlaying);
	}

	[Fact]
	public void SettingsApplyAndComeBack()
	{
		// Slider value 5 gives 0.5 look sensitivity, and volume 0.25 shows as 25%. Reloading the
		// scene must bring both back from the saved prefs.
		Assert.Equal("Sensitivity 3", Get<Text>("SensLabel").text);
		Do("slide SensSlider 5", "slide VolumeSlider 0.25");
		Assert.Equal(0.5f, Get<vp_FPInput>("Player").MouseLookSensitivity.x);
		Assert.Equal(0.25f, AudioListener.volume);
		Assert.Equal("Volume 25%", Get<Text>("VolumeLabel").text);
		Load("game");
		Assert.Equal(5f, Get<Slider>("SensSlider").value);
		Assert.Equal(0.5f, Get<vp_FPInput>("Player").MouseLookSensitivity.y);
		Assert.Equal(0.25f, AudioListener.volume);
	}

	[Fact]
	public void ReplayMenuAndQuitAfterConfirming()
	{
		Do("tap PauseButton", "tap ReplayButton");
		Assert.True(Get("ReplayConfirm").activeSelf);
		Do("tap ReplayYes");
		// The constructor's load and the confirmed replay make two game scene lines, and the
		// replay sets time running again.
		Assert.Equal(2, Count("scene game"));
		Assert.Equal(1f, Time.timeScale);
		Do("tap PauseButton", "tap MenuButton", "tap MenuYes");
		Seen("scene menu");
		Load("game");
		Do("tap QuitButton", "tap QuitNo", "tap QuitButton", "tap QuitYes");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void KnocksComeOneAnIntervalEachSourceOnceARound()
	{
		// No knock comes in the first 59 s. By 180.5 s there are three different knock lines, one
		// per source.
		Do("wait 59");
		Assert.Equal(0, Count("sound Knock"));
		Do("wait 121.5");
		Assert.Equal(3, Lines.Where(l => l.Contains("sound Knock")).Distinct().Count());
	}

	[Fact]
	public void PlatformsMoveWithinTheirBandOrSpin()
	{
		Do("key U", "wait 4");
		var platform = Get("Platform").transform;
		var spin = Get("SpinningPlatform").transform.rotation;
		for (int i = 0; i < 40; i++)
		{
			// Sampled every 0.25 s for 10 s, the platform stays within ±7.2 on x while the
			// spinning one changes its yaw.
			Do("wait 0.25");
			Assert.InRange(platform.position.x, -7.2f, 7.2f);
		}
		Assert.NotEqual(0f, platform.position.x);
		Assert.NotEqual(spin.eulerAngles.y, Get("SpinningPlatform").transform.eulerAngles.y);
	}

	[Fact]
	public void LampFlickers()
	{
		var lamp = Get<Light>("Lamp");
		float first = lamp.intensity;
		Do("wait 0.1");
		Assert.InRange(lamp.intensity, 1f, 2f);
		// Within 0.1 s the intensity changes and stays between 1 and 2.
		Assert.NotEqual(first, lamp.intensity);
	}

	[Fact]
	public void CubeSpins()
	{
		Do("key U", "wait 4");
		var before = Get("Cube").transform.eulerAngles;
		Do("wait 0.5");
		Assert.NotEqual(before.ToString(), Get("Cube").transform.eulerAngles.ToString());
	}

	[Fact]
	public void BlinkingLabelFadesAndTakesANewColour()
	{
		Do("wait 0.5");
		// At 0.5 s the label is partly faded. By 2.5 s its colour is one of those the miganie
		// component lists.
		Assert.InRange(Get<CanvasGroup>("BlinkLabel").alpha, 0.01f, 0.9f);
		Do("wait 2");
		Assert.Contains(Get<Text>("BlinkLabel").color, Get<miganie>("BlinkLabel").color);
	}

	[Fact]
	public void PortraitKnowsWhenItIsSeen()
	{
		Do("click Portrait");
		Assert.True(Get<Vidno>("Portrait").visible);
		Get<vp_FPCamera>("Main Camera").SetRotation(new Vector3(0f, 180f, 0f));
		Do("wait 0.1");
		Assert.False(Get<Vidno>("Portrait").visible);
	}

	[Fact]
	public void TestDeathComesTwoSecondsAfterStart()
	{
		// The forced death has not happened at 1.9 s but has by 2.1 s.
		Do("enable Player Dead", "wait 1.9");
		Assert.False(Get<vp_FPPlayerDamageHandler>("Player").Dead);
		Do("wait 0.2");
		Seen("Player dies");
	}
}

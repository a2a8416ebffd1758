/*
 * Builds the menu and game scenes in code. Register gives the engine a builder for each scene
 * name. Each builder creates objects with Make, attaches components through Add and the small
 * helpers, and fills the fields those components read. Menu makes one canvas whose buttons call
 * Menu methods. Game makes the player rig, the house world, four hidden nightmare scenes and the
 * UI canvases, then wires shared objects into Hor, RayManager and EvilnessaAI. The two looping
 * sounds are started last, after their clips are assigned.
 */
using System;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>What the editor would wire to a UI element's finger down and up.</summary>
public class PointerActions : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	/// <summary>
	/// Either delegate may stay null; the matching pointer event then does nothing.
	/// </summary>
	public Action Down, Up;

	public void OnPointerDown(PointerEventData eventData) => Down?.Invoke();

	public void OnPointerUp(PointerEventData eventData) => Up?.Invoke();
}

/// <summary>The menu and game scenes, laid out as the editor would: objects, components and their fields.</summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("menu", Menu);
		Engine.RegisterScene("game", Game);
	}

	/// <summary>
	/// Position is local to the parent, or world position when the parent is null. The active flag
	/// is applied after parent and position, so active: false gives an object hidden from the
	/// start.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f, string tag = "Untagged", bool active = true)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component, new() => g.AddComponent<T>();

	/// <summary>
	/// A Text on a new child, for strings the scripts fill in later.
	/// </summary>
	static Text Label(string name, Transform parent, bool active = true) => Add<Text>(Make(name, parent, active: active));

	/// <summary>
	/// Both Text and Button are attached: a tap invokes onClick, and scripts reach the caption with
	/// GetComponent&lt;Text&gt;.
	/// </summary>
	static GameObject Button(string name, Transform parent, Action click, bool active = true)
	{
		var g = Make(name, parent, active: active);
		Add<Text>(g);
		Add<Button>(g).onClick.AddListener(click);
		return g;
	}

	/// <summary>
	/// min is the bottom-left corner in screen pixels and size is width and height; Commands
	/// presses at min plus half size.
	/// </summary>
	static RectTransform Rect(GameObject g, float x, float y, float width, float height)
	{
		var r = Add<RectTransform>(g);
		r.min = new Vector2(x, y);
		r.size = new Vector2(width, height);
		return r;
	}

	/// <summary>
	/// With no clip name the source has no clip; otherwise it gets a named clip of the given length
	/// in seconds, one by default.
	/// </summary>
	static AudioSource Sound(GameObject g, string clip = null, float length = 1f)
	{
		var s = Add<AudioSource>(g);
		s.clip = clip == null ? null : new AudioClip(clip, length);
		return s;
	}

	/// <summary>
	/// A cube with equal sides.
	/// </summary>
	static Collider Box(GameObject g, float size, bool trigger = false) => Box(g, new Vector3(size, size, size), trigger);

	static Collider Box(GameObject g, Vector3 size, bool trigger = false)
	{
		var c = Add<Collider>(g);
		c.size = size;
		// A trigger box marks a volume instead of a solid body.
		c.isTrigger = trigger;
		return c;
	}

	static void Menu()
	{
		var canvas = Make("MenuCanvas");
		Add<Canvas>(canvas);
		var menu = Add<Menu>(canvas);
		// Play, MoreGames and Exit give their Text to Menu so it can set their captions; the
		// language, VK and FB buttons only call their methods.
		menu.textPlay = Button("PlayButton", canvas.transform, menu.Play).GetComponent<Text>();
		menu.textLang = Label("LanguageLabel", canvas.transform);
		Button("Russian", canvas.transform, menu.SelectLanguageRus);
		Button("English", canvas.transform, menu.SelectLanguageEng);
		Button("Portuguese", canvas.transform, menu.SelectLanguagePor);
		menu.textMoreGames = Button("MoreGamesButton", canvas.transform, menu.MoreGames).GetComponent<Text>();
		Button("VK", canvas.transform, menu.VK);
		Button("FB", canvas.transform, menu.FB);
		menu.textExit = Button("ExitButton", canvas.transform, menu.Exit).GetComponent<Text>();
		Button("FadeButton", canvas.transform, menu.StartPanelBlack);
		// The loading label starts hidden.
		menu.textLoading = Label("Loading", canvas.transform, false);
		menu.group = Add<CanvasGroup>(Make("Panel", canvas.transform));
		// The click source starts without a clip; Menu gets the click clip separately through aud.
		menu.aus = Sound(Make("ClickSound", canvas.transform));
		menu.aud = new AudioClip("click", 0.2f);
	}

	static void Game()
	{
		// An empty object, handed to Hor as skyTest further down.
		var sky = Make("Sky");
		Add<EventSystem>(Make("EventSystem"));

		// The Player tag is what Commands.Find and goto use to locate the player; the start point
		// is 20 units behind the front door.
		var player = Make("Player", null, 0f, 1f, -20f, "Player");
		Box(player, new Vector3(0.6f, 2f, 0.6f));
		var events = Add<vp_FPPlayerEventHandler>(player);
		var input = Add<vp_FPInput>(player);
		Add<vp_FPController>(player);
		Add<vp_FPPlayerDamageHandler>(player);
		// EvilnessaAI and Dead start disabled.
		var ai = Add<EvilnessaAI>(player);
		ai.enabled = false;
		var hor = Add<Hor>(player);
		var ray = Add<RayManager>(player);
		var pause = Add<Pause>(player);
		var fonarik = Add<Fonarik>(player);
		Add<Dead>(player).enabled = false;

		// The camera sits 0.6 above the player's origin and carries the MainCamera tag, which
		// Camera.main uses in Unity.
		var camera = Make("Main Camera", player.transform, 0f, 0.6f, 0f, "MainCamera");
		var cam = Add<Camera>(camera);
		var fpCamera = Add<vp_FPCamera>(camera);
		var blur = Add<BlurOptimized>(camera);
		var noise = Add<NoiseAndScratches>(camera);
		// Blur, noise and reverb start off; EvilnessaAI is given the blur and noise effects below.
		blur.enabled = noise.enabled = false;
		Add<AudioReverbFilter>(camera).enabled = false;
		// Hidden 2.5 units ahead and turned 180 degrees so it faces the player.
		var ghost = Make("Ghost", player.transform, 0f, 0f, 2.5f, active: false);
		ghost.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		Add<Renderer>(ghost);
		var ambient = Make("AmbientSound", player.transform);
		var ausFon = Sound(ambient);
		// Loops the ambience; its clip is set in the Hor section before it is played.
		ausFon.loop = true;

		// The house and all of the waking world around it.
		var main = Make("main");
		var house = main.transform;
		// Two Door-tagged doors under main, at z 0 and z 20.
		foreach (var (name, x, z) in new[] { ("FrontDoor", 0f, 0f), ("KitchenDoor", 0f, 20f) })
		{
			var door = Make(name, house, x, 1f, z, "Door");
			Box(door, new Vector3(2f, 2f, 0.2f));
			Add<Animator>(door);
			Sound(door);
		}
		// The skull lives under a hidden container and is handed to GenSkulls as takeSkull.
		var prefabs = Make("Prefabs", null, active: false);
		var skull = Make("Skull", prefabs.transform, tag: "TakeSkull");
		Box(skull, 0.4f);
		Add<ParticleSystem>(Make("SkullParticles", skull.transform));
		var gen = Add<GenSkulls>(main);
		gen.takeSkull = skull;
		gen.mainGO = main;
		for (int i = 0; i < 6; i++)
		{
			// Even i goes to x -8 and odd i to x 8. Integer division pairs the spots along z: i 0
			// and 1 at z 2, i 2 and 3 at z 10, i 4 and 5 at z 18.
			gen.takeSkullPositions.Add(Make("SkullSpot" + (i + 1), house, i % 2 == 0 ? -8f : 8f, 1f, 2f + i / 2 * 8f).transform);
		}
		Box(Make("Vodka", house, 4f, 1f, 4f, "Vodka"), 0.3f);
		var chest = Make("Chest", house, 0f, 0.5f, 16f, "Chest");
		Box(chest, new Vector3(1.5f, 1f, 1f));
		var fourSkulls = Make("FourSkulls", house, 0f, 1f, 12f, active: false);
		var inHouse = Add<SoundInHouse>(Make("HouseTrigger", house, 0f, 2f, 10f));
		// A 20 by 4 by 20 trigger centred at z 10 spans local x -10 to 10 and z 0 to 20, from the
		// front door to the kitchen door.
		Box(inHouse.gameObject, new Vector3(20f, 4f, 20f), true);
		inHouse.soundFon = ambient;
		inHouse.player = player;
		inHouse.reverbZone = Make("ReverbZone", house, 0f, 2f, 10f, active: false);
		var knocking = Add<ScaryKnocking>(Make("Knocking", house, 0f, 2f, 10f));
		for (int i = 1; i <= 3; i++)
		{
			// i*3-6 places the three knock sources at x -3, 0 and 3.
			Sound(Make("Knock" + i, knocking.transform, i * 3f - 6f, 0f, 0f), "knock");
		}
		// The Light goes on the same object as RandomLight.
		Add<RandomLight>(Make("Lamp", house, 0f, 3f, 10f)).gameObject.AddComponent<Light>();
		Add<Renderer>(Make("Portrait", house, 0f, 2f, 19.5f)).gameObject.AddComponent<Vidno>();

		var chapel = Make("Chapel", house, 30f, 1f, 40f);
		// A 10 by 4 by 10 trigger at (30,1,40); its 8-second chapel sound is passed to Hor as
		// ausChapel.
		Box(chapel, new Vector3(10f, 4f, 10f), true);
		var trigChapel = Add<TriggerChapel>(chapel);
		trigChapel.rayMan = ray;
		var evChapel = Add<EvilnessaChapel>(chapel);
		evChapel.evilnessa = Make("ChapelGhost", chapel.transform, active: false);
		evChapel.evilnessaHead = Make("ChapelGhostHead", evChapel.evilnessa.transform, 0f, 1.7f, 0f);
		// The chapel ghost starts hidden, with its head 1.7 above its root and two spots two units
		// to either side.
		evChapel.evilnessaPositions = new[] { Make("GhostSpot1", chapel.transform, -2f, 0f, 2f).transform, Make("GhostSpot2", chapel.transform, 2f, 0f, 2f).transform };
		var ausChapel = Sound(chapel, "chapel", 8f);
		var water = Make("WaterSound", house, -30f, 0f, 15f);
		var waterSound = Sound(water, "water");
		waterSound.loop = true;
		// The looping water source is given the player's transform.
		Add<WaterSoundAI>(water).Player = player.transform;

		// The four nightmare scenes around the world origin.
		var nightmares = new GameObject[4];
		for (int n = 1; n <= 4; n++)
		{
			var scene = nightmares[n - 1] = Make("Nightmare" + n, active: false);
			// Each nightmare's skull is tagged SkullHor1 to SkullHor4 to match its scene number.
			var hs = Make("NightmareSkull", scene.transform, 0f, 1f, 10f, "SkullHor" + n);
			Box(hs, 0.4f);
			Sound(hs);
			var platform = Make("Platform", scene.transform, 0f, -0.1f, 5f);
			Box(platform, new Vector3(2f, 0.2f, 2f));
			Add<MovePlatform>(platform);
			var spin = Make("SpinningPlatform", scene.transform, 0f, -0.1f, 14f);
			// The second platform is set to the rot direction.
			Add<MovePlatform>(spin).directional = MovePlatform.direct.rot;
			var cube = Make("Cube", scene.transform, 0f, 1.5f, -4f, "CubeRotate");
			Box(cube, 0.5f);
			Add<RandomRotate>(cube);
			var fall = Make("FallTrigger", scene.transform, 0f, -10f, 0f);
			// A 200 by 2 by 200 trigger ten units below each scene, with a fall sound and
			// TriggerHor.
			Box(fall, new Vector3(200f, 2f, 200f), true);
			Sound(fall, "fall");
			Add<TriggerHor>(fall);
		}

		// Canvases.
		var hud = Make("HUD");
		Add<Canvas>(hud);
		// Dialog and Objective are shared by TriggerStart, TriggerChapel, Hor and RayManager.
		var dialog = Label("Dialog", hud.transform);
		var objective = Label("Objective", hud.transform);
		// Halfway between the player's start at z -20 and the front door at z 0.
		var start = Add<TriggerStart>(Make("StartTrigger", null, 0f, 1f, -10f));
		Box(start.gameObject, new Vector3(8f, 4f, 4f), true);
		start.textDialog = dialog;
		start.textTarget = Label("ObjectiveTitle", hud.transform);
		start.textTargetText = objective;
		trigChapel.textDialog = dialog;

		var controls = Make("TouchControls");
		Add<Canvas>(controls);
		// A screen-size rect; the control rects below are in screen pixels from the bottom-left
		// corner.
		Rect(controls, 0f, 0f, Camera.Width, Camera.Height);
		var joystick = Make("Joystick", controls.transform);
		Rect(joystick, 50f, 50f, 200f, 200f);
		Add<SensitiveJoystick>(joystick);
		var touchpad = Make("Touchpad", controls.transform);
		Rect(touchpad, 700f, 0f, 580f, 720f);
		Add<Touchpad>(touchpad);
		Add<TouchpadInputHelper>(touchpad);
		var dpadObject = Make("Dpad", controls.transform);
		Rect(dpadObject, 300f, 50f, 150f, 150f);
		var dpad = Add<Dpad>(dpadObject);
		// Each tuple is name, x, y, axis name and multiplier: left and right drive Horizontal at
		// -1 and 1, up and down drive Vertical at 1 and -1, each in a 50-pixel square.
		dpad.DpadAxis = new[] { ("DpadLeft", 300f, 100f, "Horizontal", -1f), ("DpadRight", 400f, 100f, "Horizontal", 1f), ("DpadUp", 350f, 150f, "Vertical", 1f), ("DpadDown", 350f, 50f, "Vertical", -1f) }
			.Select(a =>
			{
				var side = Make(a.Item1, dpadObject.transform);
				Rect(side, a.Item2, a.Item3, 50f, 50f);
				var axis = Add<DpadAxis>(side);
				axis.AxisName = a.Item4;
				axis.AxisMultiplier = a.Item5;
				return axis;
			}).ToArray();
		Add<DpadInputHelper>(dpadObject);
		var runButton = Make("RunButton", controls.transform);
		Rect(runButton, 1100f, 100f, 120f, 120f);
		var simpleButton = Add<SimpleButton>(runButton);
		simpleButton.ButtonName = "Run";
		var run = Add<Run>(runButton);
		run.button = simpleButton;
		run.ImageRunIndicator = Add<Image>(Make("RunIndicator", controls.transform));
		run.colors = new[] { new Color(1f, 0f, 0f), new Color(0f, 1f, 0f) };
		// timerRun is non-public, so reflection sets it to 10.
		typeof(Run).GetField("timerRun", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(run, 10f);
		run.breathSound = new AudioClip("breath", 2f);
		run.aus = Sound(Make("BreathSound", player.transform));
		var actions = Add<PointerActions>(runButton);
		// Pointer down on the run button calls TryRun and pointer up calls RunTimeStop(false).
		actions.Down = run.TryRun;
		actions.Up = () => run.RunTimeStop(false);
		// The flashlight button also gets an Image, which Fonarik swaps between the on and off
		// sprites.
		fonarik.imageFonarik = Add<Image>(Button("FlashlightButton", controls.transform, fonarik.SetFonarik));
		fonarik.fonarikON = new Sprite("flashlight-on");
		fonarik.fonarikOFF = new Sprite("flashlight-off");
		var pauseButton = Button("PauseButton", controls.transform, pause.PauseOn);
		var blink = Make("BlinkLabel", controls.transform);
		Add<CanvasGroup>(blink);
		Add<Text>(blink).text = "...";
		// The blink label gets a CanvasGroup, the text "...", and three colours for miganie.
		Add<miganie>(blink).color = new[] { new Color(1f, 0f, 0f), new Color(1f, 1f, 1f), new Color(0.5f, 0f, 0f) };

		var pauseCanvas = Make("PauseCanvas");
		Add<Canvas>(pauseCanvas);
		var pauseMenu = Make("PauseMenu", pauseCanvas.transform);
		pause.anim = Add<Animator>(pauseMenu);
		pause.group = Add<CanvasGroup>(pauseMenu);
		Button("ResumeButton", pauseMenu.transform, pause.PauseOff);
		Button("FadeButton", pauseMenu.transform, pause.StartPanelBlack);
		pause.textSens = Label("SensLabel", pauseMenu.transform);
		pause.sliderSens = Add<Slider>(Make("SensSlider", pauseMenu.transform));
		// Sensitivity is limited to 1 through 10; the volume slider keeps its default range.
		pause.sliderSens.minValue = 1f;
		pause.sliderSens.maxValue = 10f;
		pause.sliderSens.onValueChanged.AddListener(pause.Sensitivity);
		pause.textVolume = Label("VolumeLabel", pauseMenu.transform);
		pause.sliderVolume = Add<Slider>(Make("VolumeSlider", pauseMenu.transform));
		pause.sliderVolume.onValueChanged.AddListener(pause.Volume);
		// Makes a hidden panel and a button that shows it. In the panel, a question label and Yes
		// and No buttons, where No hides the panel again. The texts come back in order question,
		// yes, no, opening button, and the lines below index them 0 to 3.
		Text[] Confirm(string name, Action yes)
		{
			var panel = Make(name + "Confirm", pauseMenu.transform, active: false);
			var button = Button(name + "Button", pauseMenu.transform, () => panel.SetActive(true));
			return new[]
			{
				Label(name + "Question", panel.transform),
				Button(name + "Yes", panel.transform, yes).GetComponent<Text>(),
				Button(name + "No", panel.transform, () => panel.SetActive(false)).GetComponent<Text>(),
				button.GetComponent<Text>()
			};
		}
		var confirms = new[] { Confirm("Replay", pause.Replay), Confirm("Menu", pause.Menu), Confirm("Quit", pause.Quit) };
		pause.replay7 = confirms[0][0];
		pause.menu7 = confirms[1][0];
		pause.quit7 = confirms[2][0];
		// Yes and No texts are gathered in Replay, Menu, Quit order.
		pause.yes = confirms.Select(c => c[1]).ToArray();
		pause.no = confirms.Select(c => c[2]).ToArray();
		pause.buttonReplay = confirms[0][3];
		pause.buttonMainMenu = confirms[1][3];
		pause.buttonQuit = confirms[2][3];
		pause.aud = new AudioClip("click", 0.2f);
		pause.aus = Sound(Make("ClickSound", player.transform));

		var intro = Make("IntroCanvas");
		Add<Canvas>(intro);
		var startScene = Add<StartScene>(intro);
		startScene.textSS = Label("IntroText", intro.transform);
		// The intro close button starts hidden.
		var close = Button("CloseButton", intro.transform, startScene.ButtonClose, false);
		startScene.buttonClose = close.GetComponent<Button>();
		startScene.closeButton = close.GetComponent<Text>();
		// StartScene is given the vp_FPInput component.
		startScene.player = input;

		var eyesCanvas = Make("EyesCanvas");
		Add<Canvas>(eyesCanvas);
		var eyes = Add<eyesClosed>(eyesCanvas);
		eyes.imageOne = Make("EyelidTop", eyesCanvas.transform);
		eyes.imageTwo = Make("EyelidBottom", eyesCanvas.transform);
		// The close-eyes button starts hidden, and the eyes script holds the EvilnessaAI.
		var closeEyes = Button("CloseEyesButton", eyesCanvas.transform, eyes.StartEyes, false);
		eyes.textEyes = closeEyes.GetComponent<Text>();
		eyes.evilnessaAI = ai;

		var end = Make("EndCanvas", null, active: false);
		Add<Canvas>(end);
		// The end canvas starts hidden and fully transparent; its hidden button goes to the menu
		// through pause.Menu.
		ray.groupEnd = Add<CanvasGroup>(end);
		ray.groupEnd.alpha = 0f;
		ray.textEnd = Label("EndText", end.transform);
		ray.buttonEnd = Button("EndButton", end.transform, pause.Menu, false);
		ray.buttonEndText = ray.buttonEnd.GetComponent<Text>();

		// Hidden game-over canvas whose buttons replay or return to the menu.
		var gameOver = Make("GameOver", null, active: false);
		Add<Canvas>(gameOver);
		Button("GameOverReplay", gameOver.transform, pause.Replay);
		Button("GameOverMenu", gameOver.transform, pause.Menu);

		var black = Add<CanvasGroup>(Make("BlackPanel", hud.transform));
		var drunk = Add<CanvasGroup>(Make("DrunkPanel", hud.transform));
		// Both panels start transparent; black goes to Hor and drunk to RayManager as group.
		black.alpha = drunk.alpha = 0f;

		hor.main = main;
		(hor.hor1, hor.hor2, hor.hor3, hor.hor4) = (nightmares[0], nightmares[1], nightmares[2], nightmares[3]);
		hor.cam = cam;
		hor.skyTest = sky;
		// The same night clip becomes both Hor's main ambience and the clip of ausFon, so the Play
		// at the end starts it.
		hor.soundFonMain = ausFon.clip = new AudioClip("night", 30f);
		hor.soundFonHor = new AudioClip("nightmare", 30f);
		hor.ausFon = ausFon;
		hor.soundTakeSkull = new AudioClip("take-skull", 1f);
		hor.soundInHor = new AudioClip("whispers", 5f);
		hor.groupPanelBlack = black;
		hor.sourceHor = Sound(Make("NightmareSound", player.transform));
		hor.ausChapel = ausChapel;
		hor.source4Skulls = fourSkulls;
		hor.textDialog = dialog;
		hor.textTargetText = objective;
		hor.playerTransform = Make("PlayerSpot", player.transform).transform;
		hor.m_Camera = fpCamera;

		ray.hor = hor;
		ray.buttonRun = runButton;
		ray.group = drunk;
		ray.textDialog = dialog;
		ray.textTargetText = objective;
		ray.openSound = new AudioClip("door-open", 1f);
		ray.closeSound = new AudioClip("door-close", 1f);
		ray.takeSkull = new AudioClip("take-skull", 1f);
		ray.ausVodka = Sound(Make("VodkaSound", player.transform));
		ray.drinkVodka = new AudioClip("drink", 2f);
		ray.ausChest = Sound(chest);
		ray.soundSkullsInChest = new AudioClip("skulls-in-chest", 3f);
		// SkullsInChest and Fire start hidden at the chest's position.
		ray.skullsInChest = Make("SkullsInChest", house, 0f, 1f, 16f, active: false);
		ray.fire = Make("Fire", house, 0f, 1f, 16f, active: false);
		ray.ausEnd = Sound(Make("EndSound", player.transform), "rumble", 5f);
		ray.canvasController = controls;
		ray.canvasPause = pauseCanvas;
		ray.canvasEnd = end;
		// foni lists the ambience and water loops.
		ray.foni = new[] { ausFon, waterSound };
		ray.sourceEnd = Sound(Make("EndMusic", player.transform), "end-music", 20f);
		ray.target = Make("EndTarget", house, 0f, 1.5f, 19f).transform;

		ai.evilnessaGO = ghost;
		ai.scrimDead = new AudioClip("scream", 2f);
		ai.scrimDeadSource = Sound(Make("ScreamSound", player.transform));
		ai.animEv = Add<Animator>(ghost);
		ai.gameOverGO = gameOver;
		ai.animGameOver = Add<Animator>(gameOver);
		ai.buttonPause = pauseButton;
		ai.buttonCloseEyes = closeEyes;
		ai.ns = noise;
		ai.blur = blur;

		// Started once all wiring is done.
		ausFon.Play();
		waterSound.Play();
	}
}

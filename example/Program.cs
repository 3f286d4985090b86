// The start: does Unity's part for the game's scripts. It builds each scene's objects in code, as the
// scene files would, loads FirstScene, then takes a command a line, runs a frame and prints the state.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host for the stub engine. Start fills Application.scenes with builders and loads FirstScene.
/// Do turns each input line into key, pointer or click calls and runs frames. State reads the live
/// objects back. Between calls, every piece of engine state lives in the static stub classes.
/// </summary>
public static class Game
{
	/// <summary>
	/// Read by BuildLevel each time a level loads, so the choice made in Start holds for every
	/// level of the run.
	/// </summary>
	static bool car;
	/// <summary>
	/// Replaced by every press or release on the wheel and null until the first one; Turn rotates
	/// the position of whichever event data it holds.
	/// </summary>
	static PointerEventData wheelPointer;

	public static void Main(string[] args)
	{
		// Only an argument spelled exactly car selects the wheel-collider build.
		Start(args.Contains("car"));
		Console.WriteLine(State());
		string line;
		// Stops at end of input or once a script has called Application.Quit; because of the &&
		// order, no further line is read after a quit.
		while (!Application.quit && (line = Console.ReadLine()) != null)
		{
			Do(line);
			// Quit is checked again because the command's own frames may have quit.
			Console.WriteLine(Application.quit ? "quit" : State());
		}
	}

	// Fills the scene table and loads FirstScene; with car, the levels run the wheel-collider car.
	public static void Start(bool withCar)
	{
		car = withCar;
		Application.scenes["FirstScene"] = BuildFirstScene;
		Application.scenes["LevelSelectScene"] = BuildLevelSelect;
		// Level1 to Level15 share one builder, so every level builds the same scene.
		for (int i = 1; i <= 15; i++)
			Application.scenes["Level" + i] = BuildLevel;
		// LoadLevel only records the name; the frame after it performs the load at its end,
		// building FirstScene and then sending Awake and Start.
		Application.LoadLevel("FirstScene");
		Application.Frame();
	}

	// A new object under parent; UI objects get a RectTransform.
	static GameObject Make(string name, Transform parent, bool ui = true)
	{
		GameObject go = new GameObject(name);
		if (ui)
			go.AddComponent<RectTransform>();
		// The parent is set after the RectTransform is added, so the replacing transform, not the
		// discarded plain one, joins the parent's children; the RectTransform casts elsewhere rely
		// on this.
		go.transform.parent = parent;
		return go;
	}

	static RectTransform Screen()
	{
		RectTransform canvas = (RectTransform)Make("Canvas", null).transform;
		// A root's rect is its sizeDelta, so this 2400 by 1080 is the size every UI rect below it
		// is measured from.
		canvas.sizeDelta = new Vector2(2400, 1080);
		return canvas;
	}

	static Image[] Images(int n, Transform parent)
	{
		// Each image is on its own child object, in child order.
		return Enumerable.Range(0, n).Select(i => Make("Image", parent).AddComponent<Image>()).ToArray();
	}

	static void BuildFirstScene()
	{
		RectTransform canvas = Screen();
		// The window starts active, as every new object does, so State shows the prompt until a
		// script hides it.
		canvas.gameObject.AddComponent<FirstScene>().confirmWindow = (RectTransform)Make("ConfirmWindow", canvas).transform;
	}

	static void BuildLevelSelect()
	{
		RectTransform canvas = Screen();
		LevelSelectScene select = canvas.gameObject.AddComponent<LevelSelectScene>();
		GameObject grid = Make("Grid", canvas);
		// LevelsGrid sits on the grid object itself, so GetComponentsInChildren on it finds the
		// cells made below, in order Level1 to Level15, which lets icons[level - 1] in Click and
		// State match the level number.
		select.levelsGrid = grid.AddComponent<LevelsGrid>();
		select.levelsGrid.grid = grid.AddComponent<GridLayoutGroup>();
		// Shared by every icon; State counts a star as full when its sprite is fullStar.
		Sprite full = new Sprite(), empty = new Sprite();
		for (int i = 1; i <= 15; i++)
		{
			GameObject cell = Make("Level" + i, grid.transform);
			LevelIcon icon = cell.AddComponent<LevelIcon>();
			icon.stars = Images(3, cell.transform);
			// State reports the level as locked while this object is active.
			icon.lockImage = Make("Lock", cell.transform).AddComponent<Image>();
			icon.button = cell.AddComponent<Button>();
			icon.label = Make("Label", cell.transform).AddComponent<Text>();
			icon.label.text = "" + i;
			icon.fullStar = full;
			icon.emptyStar = empty;
			icon.levelName = "Level" + i;
		}
		select.loader = Make("Loader", canvas).AddComponent<SceneLoader>();
		select.loader.loadMenu = (RectTransform)Make("LoadPanel", canvas).transform;
		GameObject bar = Make("Bar", select.loader.loadMenu);
		RectTransform barRect = (RectTransform)bar.transform;
		// Anchors 0 to 0 span nothing, so the bar's rect ignores the panel: width 0 + 1000 = 1000,
		// height 50.
		barRect.anchorMax = new Vector2(0, 0);
		barRect.sizeDelta = new Vector2(1000, 50);
		ProgressBar progress = select.loader.progress = bar.AddComponent<ProgressBar>();
		progress.horizontal = true;
		// The mask keeps the default full anchors, so its width starts at the bar's 1000; State
		// prints that width out of 1000 while loading.
		progress.mask = (RectTransform)Make("Mask", bar.transform).transform;
		progress.bg = (RectTransform)Make("Background", progress.mask).transform;
	}

	static void BuildLevel()
	{
		// The terrain stays at the origin, so the stub raycast finds the ground at height 0.
		Make("Terrain", null, false).AddComponent<Terrain>();
		GameObject truck = Make("Truck", null, false);
		// With the wheels at local y -0.5, their centres sit at 0.4.
		truck.transform.position = new Vector3(0, 0.9f, 0);
		truck.AddComponent<Rigidbody>().mass = 1000;
		truck.AddComponent<SphereCollider>().radius = 1.5f;
		truck.AddComponent<CheckWater>();
		Collider[] wheels = new Collider[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject wheel = Make("Wheel", truck.transform, false);
			// Even i is on the left (x -1) and i below 2 is at the front (z 1.5): 0 is front left,
			// 1 front right, 2 rear left and 3 rear right, the order handed to the drive scripts
			// below.
			wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? 1.5f : -1.5f);
			wheel.transform.localRotation = Quaternion.Euler(0, 0, 90);
			// The array is typed Collider so either kind fits; the WheelCollider casts further
			// down hold only because car chose WheelCollider here.
			wheels[i] = car ? wheel.AddComponent<WheelCollider>() : wheel.AddComponent<SphereCollider>();
		}
		GameObject load = Make("Load", truck.transform, false);
		// The load starts 1 above and 1 behind the truck's centre, about 1.4 away, the distance
		// State prints as load.
		load.transform.localPosition = new Vector3(0, 1, -1);
		load.AddComponent<Cargo>().truck = truck.transform;

		GameObject finish = Make("Finish", null, false);
		finish.transform.position = new Vector3(0, 0, 60);
		// This collider keeps the default radius of 0.5, so the truck's 1.5 sphere overlaps it
		// once the centres are under 2 apart, near z 58 on a straight run.
		finish.AddComponent<SphereCollider>().isTrigger = true;
		finish.AddComponent<Finisher>();
		GameObject water = Make("Water", null, false);
		water.transform.position = new Vector3(30, 0, 20);
		SphereCollider waterCollider = water.AddComponent<SphereCollider>();
		waterCollider.isTrigger = true;
		// The truck's sphere overlaps the water once its centre is under 11.5 from (30, 0, 20).
		waterCollider.radius = 10;
		water.AddComponent<Water>();

		GameObject eye = Make("Camera", null, false);
		eye.transform.position = new Vector3(0, 3.9f, -6);
		eye.AddComponent<Camera>();
		CameraFollower follower = eye.AddComponent<CameraFollower>();
		follower.target = truck.transform;
		// The camera starts at the truck's (0, 0.9, 0) plus this offset, which is exactly where it
		// was placed.
		follower.distance = new Vector3(0, 3, -6);

		RectTransform canvas = Screen();
		GameObject wheelControl = Make("SteeringWheel", canvas);
		// On a root canvas, this is also its position, so Pointer presses the wheel at (300, 400).
		wheelControl.transform.localPosition = new Vector3(300, 300, 0);
		SteerController steer = wheelControl.AddComponent<SteerController>();
		ThrottleController throttle = Make("Throttle", canvas).AddComponent<ThrottleController>();
		Timer timer = Make("Timer", canvas).AddComponent<Timer>();
		timer.timer = 60;
		timer.good = 20;
		timer.best = 40;
		timer.lblTimer = Make("Label", timer.transform).AddComponent<Text>();
		WinFailMenu menu = Make("WinFailMenu", canvas).AddComponent<WinFailMenu>();
		menu.excellent = Make("Excellent", menu.transform).AddComponent<Image>();
		menu.fail = Make("Fail", menu.transform).AddComponent<Image>();
		menu.stars = Images(3, menu.transform);
		menu.btnNext = Make("Next", menu.transform).AddComponent<Button>();
		menu.fullStar = new Sprite();
		menu.emptyStar = new Sprite();
		GameController game = Make("GameController", null, false).AddComponent<GameController>();
		game.timer = timer;
		game.winFailMenu = menu;
		game.pauseMenu = Make("PauseMenu", canvas).AddComponent<PauseMenu>();

		// The Truck build returns here, before any of the car-only controls are made.
		if (!car)
		{
			Truck drive = truck.AddComponent<Truck>();
			drive.controller = steer;
			drive.throttle = throttle;
			drive.wheelFL = wheels[0];
			drive.wheelFR = wheels[1];
			drive.wheelRL = wheels[2];
			drive.wheelRR = wheels[3];
			return;
		}
		CarController carDrive = truck.AddComponent<CarController>();
		carDrive.controller = steer;
		carDrive.throttle = throttle;
		carDrive.wheelFL = (WheelCollider)wheels[0];
		carDrive.wheelFR = (WheelCollider)wheels[1];
		carDrive.wheelRL = (WheelCollider)wheels[2];
		carDrive.wheelRR = (WheelCollider)wheels[3];
		foreach (Collider physic in wheels)
		{
			// Each wheel's graphic is a separate object at the scene root, not under the truck.
			Wheel wheel = physic.gameObject.AddComponent<Wheel>();
			wheel.physic = (WheelCollider)physic;
			wheel.graphic = Make("WheelGraphic", null, false).transform;
		}
		carDrive.reverse = Make("Reverse", canvas).AddComponent<ReverseController>();
		carDrive.reverse.imageForward = Make("Forward", carDrive.reverse.transform).AddComponent<Image>();
		carDrive.reverse.imageReverse = Make("Backward", carDrive.reverse.transform).AddComponent<Image>();
		// Only the forward image starts shown.
		carDrive.reverse.imageReverse.gameObject.SetActive(false);
		carDrive.brake = Make("Brake", canvas).AddComponent<BrakeController>();
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		// Finds the first matching component on an active object, or returns null; inactive
		// objects are skipped, and Click relies on that to tell what is on screen.
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	// One command; it runs one frame, or as many as it says.
	public static void Do(string line)
	{
		// Runs of spaces are dropped, so "click  level  3" gives click, level and 3.
		string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string what = word.Length > 0 ? word[0] : "";
		string arg = word.Length > 1 ? word[1] : "";
		int frames = 1;
		// Show prints the state without running a frame.
		if (what == "show")
			frames = 0;
		else if (what == "frames")
			frames = int.Parse(arg);
		else if (what == "key" && arg == "escape")
			Input.Press(KeyCode.Escape);
		else if (what == "hold" && arg == "space")
			Input.Hold(KeyCode.Space);
		else if (what == "release" && arg == "space")
			Input.Release(KeyCode.Space);
		else if (what == "press" || what == "release")
			Pointer(what == "press", arg);
		else if (what == "turn")
			frames = Turn(float.Parse(arg));
		else if (what == "click")
			Click(arg, word.Length > 2 ? int.Parse(word[2]) : 0);
		else
			Console.WriteLine("commands: frames N, key escape, hold|release space, press|release throttle|brake|wheel, turn D, click play|exit|close|level N|pause|resume|restart|menu|next|reverse, show");
		for (int i = 0; i < frames && !Application.quit; i++)
			Application.Frame();
	}

	static void Pointer(bool down, string control)
	{
		// Any word other than throttle or brake goes to the steering wheel.
		MonoBehaviour target = control == "throttle" ? Find<ThrottleController>() : control == "brake" ? Find<BrakeController>() : Find<SteerController>();
		// Nothing happens while the control is not on an active object, as in a menu scene.
		if (target == null)
			return;
		PointerEventData data = new PointerEventData();
		if (control == "wheel")
		{
			// At the wheel's top; turn moves this pointer.
			data.position = target.transform.position + new Vector3(0, 100, 0);
			wheelPointer = data;
		}
		if (down)
			((IPointerDownHandler)target).OnPointerDown(data);
		else
			((IPointerUpHandler)target).OnPointerUp(data);
	}

	// Moves the held pointer around the wheel's centre, at most 10 degrees a frame, running those
	// frames itself: none is left to run after it.
	static int Turn(float degrees)
	{
		SteerController wheel = Find<SteerController>();
		// For example, 25 degrees gives ceil(2.5) = 3 steps of 8.33 degrees, and 0 degrees gives
		// one step of 0.
		int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(degrees) / 10));
		// The loop ends at once if no wheel is found or the wheel was never pressed or released.
		for (int i = 0; i < steps && wheel != null && wheelPointer != null; i++)
		{
			Vector2 centre = wheel.transform.position;
			Vector2 v = wheelPointer.position - centre;
			// The angle is negated, so a positive turn goes clockwise with y up: a turn of 90
			// moves the pointer from (0, 100) above the centre to (100, 0) on its right.
			float a = -degrees / steps * Mathf.PI / 180;
			wheelPointer.position = new Vector2(centre.x + v.x * MathF.Cos(a) - v.y * MathF.Sin(a), centre.y + v.x * MathF.Sin(a) + v.y * MathF.Cos(a));
			Application.Frame();
		}
		return 0;
	}

	// A click reaches a control only while it is on the screen.
	static void Click(string control, int level)
	{
		FirstScene menu = Find<FirstScene>();
		bool prompt = menu != null && menu.confirmWindow.gameObject.activeSelf;
		LevelSelectScene select = Find<LevelSelectScene>();
		// Without the level select, the list is empty and any level number fails the bounds check.
		LevelIcon[] icons = select == null ? new LevelIcon[0] : select.levelsGrid.GetComponentsInChildren<LevelIcon>();
		GameController game = Find<GameController>();
		WinFailMenu result = Find<WinFailMenu>();
		PauseMenu pause = Find<PauseMenu>();
		// Restart and menu work from either the result panel or the pause panel.
		bool panel = result != null || pause != null;
		if (control == "play" && menu != null)
			menu.Play();
		else if (control == "exit" && prompt)
			menu.Exit();
		else if (control == "close" && prompt)
			menu.HideConfirmWindow();
		else if (control == "level" && level >= 1 && level <= icons.Length && icons[level - 1].button.interactable)
			select.StartLevel(level - 1);
		else if (control == "pause" && game != null)
			game.Pause();
		else if (control == "resume" && pause != null)
			game.Resume();
		else if (control == "restart" && panel)
			game.Restart();
		else if (control == "menu" && panel)
			game.SelectLevelMenu();
		else if (control == "next" && result != null && result.btnNext.gameObject.activeSelf)
			game.PlayNext();
		else if (control == "reverse")
			Find<ReverseController>()?.Switch();
	}

	// The scene's state in a few lines, then the saved progress.
	public static string State()
	{
		string s = "scene " + Application.loadedLevelName + "\n";
		FirstScene menu = Find<FirstScene>();
		if (menu != null)
			s += "exit prompt " + (menu.confirmWindow.gameObject.activeSelf ? "shown" : "hidden") + "\n";
		LevelSelectScene select = Find<LevelSelectScene>();
		if (select != null)
		{
			LevelIcon[] icons = select.levelsGrid.GetComponentsInChildren<LevelIcon>();
			// Each icon reads "locked" while its lock image is active; otherwise it shows its
			// count of full stars, as in "3*".
			s += "levels " + string.Join(" ", icons.Select(i => i.lockImage.gameObject.activeSelf ? "locked" : i.stars.Count(x => x.sprite == i.fullStar) + "*")) + "\n";
			GridLayoutGroup grid = select.levelsGrid.grid;
			s += "cells " + grid.cellSize.x + " spacing (" + grid.spacing.x + ", " + grid.spacing.y + ")\n";
			// The progress line appears only while the load panel is active.
			if (select.loader.loadMenu.gameObject.activeSelf)
				s += "loading " + select.loader.progress.mask.rect.width + " of 1000\n";
		}
		Timer timer = Find<Timer>();
		if (timer != null)
		{
			// The truck is found through CheckWater, which only the truck carries.
			Transform truck = Find<CheckWater>().transform;
			Vector3 p = truck.position, f = truck.forward;
			// This is the velocity along the truck's facing, so it is negative when moving
			// backward.
			float speed = Vector3.Dot(truck.GetComponent<Rigidbody>().velocity, f);
			// Heading is atan2(x, z) in degrees: facing +z gives 0 and facing +x gives 90.
			s += "clock " + timer.lblTimer.text + "  truck at (" + p.x.ToString("F1") + ", " + p.y.ToString("F1") + ", " + p.z.ToString("F1") + ") speed " + speed.ToString("F2") + " heading " + (Math.Atan2(f.x, f.z) * 180 / Math.PI).ToString("F0") + "\n";
			s += "steer " + Find<SteerController>().angle.ToString("F2") + " throttle " + Find<ThrottleController>().val.ToString("F2") + "  load " + (Find<Cargo>().transform.position - p).magnitude.ToString("F1") + " from the truck\n";
			// Only the car build has WheelColliders, so the Truck build prints no wheel lines.
			foreach (WheelCollider w in truck.GetComponentsInChildren<WheelCollider>())
				s += "wheel torque " + w.motorTorque.ToString("F0") + " steer " + w.steerAngle.ToString("F1") + " brake " + w.brakeTorque + "\n";
			WinFailMenu result = Find<WinFailMenu>();
			if (result != null)
				s += result.fail.gameObject.activeSelf ? "panel fail\n" : "panel win " + result.stars.Count(x => x.sprite == result.fullStar) + " stars\n";
			if (Find<PauseMenu>() != null)
				s += "panel pause\n";
		}
		// Keys never saved read as 0; there is one star count for each of levels 1 to 15.
		s += "numUnlocked " + PlayerPrefs.GetInt("numUnlocked") + " stars " + string.Join(" ", Enumerable.Range(1, 15).Select(i => PlayerPrefs.GetInt("numStars" + i)));
		return s;
	}
}

/*
 * The start: a console player that does the host's part. It builds each scene as its scene file would
 * hold it, calls the scripts as Unity does, and plays the commands typed on standard input, printing
 * one status line after each and events (sound, ad, scene loaded, quit) as they come.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Keeps the touch state that lasts between commands; everything else it reads or writes lives in
/// the stub's static classes.
/// </summary>
public class Player {
	/// <summary>
	/// Set when a frame ends with Application.quitting; Main then stops reading, and Command prints
	/// no more status lines.
	/// </summary>
	public bool quit;

	TextWriter output;

	/// <summary>
	/// Screen points added by touch. They stay pressed through every frame until release clears
	/// them.
	/// </summary>
	List<Vector2> fingers = new List<Vector2>();

	/// <summary>
	/// Stationary except during the one frame that release runs, when every finger reports Ended.
	/// </summary>
	TouchPhase phase = TouchPhase.Stationary;

	/// <summary>
	/// Resets the stub's static state so that each new Player, as each test makes, starts the same
	/// way. Then it builds the menu, which already prints its scene line to output.
	/// </summary>
	public Player(TextWriter output) {
		this.output = output;
		Application.levels = new string[] { "MainMenu", "Level 1", "Level 2", "Level 3" };
		Application.quitting = false;
		Screen.width = 1280;
		Screen.height = 800;
		Time.timeScale = 1;
		Input.held.Clear();
		Chartboost.CBBinding.interstitialUp = false;
		AudioSource.played = clip => Say("sound " + clip.name);
		Chartboost.CBBinding.called = call => Say("ad " + call);
		Load(0);
	}
	public static void Main() {
		Player player = new Player(Console.Out);
		string line;
		while (!player.quit && (line = Console.ReadLine()) != null) {
			player.Command(line);
		}
	}
	/// <summary>
	/// Only the first word picks the command, and rest keeps everything after it, so 'click PLAY
	/// GAME' clicks the name 'PLAY GAME'. Any exception, such as a bad number or a name that finds
	/// no object, prints 'cannot do', and the status line still follows.
	/// </summary>
	public void Command(string line) {
		line = line.Trim();
		if (line == "" || line.StartsWith("#")) {
			return;
		}
		string[] words = line.Split(' ');
		string rest = line.Substring(words[0].Length).Trim();
		try {
			switch (words[0]) {
			case "frames":
				// Runs at most the given count and stops after the frame that quits. A count of
				// zero or less runs no frame but still prints the status.
				for (int i = int.Parse(rest); i > 0 && !quit; i--) {
					Frame();
				}
				break;
			case "touch":
				// Presses the centre of the named button's pixelInset without running a frame.
				// 'gaz' sits at (1000, 20, 120, 120), so the finger lands at (1060, 80). Touches
				// add up until release.
				Rect button = GameObject.Find(rest).guiTexture.pixelInset;
				fingers.Add(new Vector2(button.x + button.width / 2, button.y + button.height / 2));
				break;
			case "release":
				// One frame with every finger Ended; after it the fingers are gone and later
				// touches start Stationary again.
				phase = TouchPhase.Ended;
				Frame();
				phase = TouchPhase.Stationary;
				fingers.Clear();
				break;
			case "key":
				// Names parse case-insensitively, so 'key space' holds KeyCode.Space until unkey
				// lets go of every key.
				Input.held.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				break;
			case "unkey":
				Input.held.Clear();
				break;
			case "escape":
				// Counts as released for this one frame only, since Frame clears Input.released.
				Input.released.Add(KeyCode.Escape);
				Frame();
				break;
			case "click":
				// Matched only by a GUI call that draws this name during this frame's OnGUI; Frame
				// drops it afterwards whether or not anything matched.
				GUI.clicks.Add(rest);
				Frame();
				break;
			case "move":
				// Needs a tag and three coordinates. An optional fifth number becomes the z
				// velocity; otherwise the velocity is zeroed. Children keep their offsets and move
				// along.
				GameObject moved = GameObject.FindGameObjectWithTag(words[1]);
				moved.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
				moved.rigidbody.velocity = new Vector3(0, 0, words.Length > 5 ? Number(words[5]) : 0);
				break;
			case "hit":
				// When nothing has tag B, a new object named and tagged B is made; it joins the
				// scene until the next load. Only the scripts on the first object tagged A receive
				// the collision.
				GameObject other = GameObject.FindGameObjectWithTag(words[2]) ?? new GameObject(words[2]) { tag = words[2] };
				Send(new GameObject[] { GameObject.FindGameObjectWithTag(words[1]) }, "OnCollisionEnter", new Collision { gameObject = other });
				break;
			default:
				Say("unknown command: " + line);
				return;
			}
		} catch (Exception e) {
			Say("cannot do '" + line + "': " + e.Message);
		}
		if (!quit) {
			Say(Status());
		}
	}
	/// <summary>
	/// Each frame lasts 0.02 s times timeScale, so a timeScale of 0 gives the scripts a deltaTime
	/// of 0. GUI.drawn is cleared just before OnGUI, so the status shows only this frame's drawing.
	/// </summary>
	void Frame() {
		Time.deltaTime = 0.02f * Time.timeScale;
		Input.touches = fingers.Select(at => new Touch { phase = phase, position = at }).ToArray();
		Send(GameObject.scene, "FixedUpdate");
		Send(GameObject.scene, "Update");
		GUI.drawn.Clear();
		Send(GameObject.scene, "OnGUI");
		GUI.clicks.Clear();
		Input.released.Clear();
		// Quit wins over a level asked for in the same frame, and a load runs only after the whole
		// frame has run on the old scene.
		if (Application.quitting) {
			quit = true;
			Say("quit");
		} else if (Application.asked >= 0) {
			Load(Application.asked);
		}
	}
	/// <summary>Calls the method of that name on each script of the objects, private ones too.</summary>
	void Send(IEnumerable<GameObject> objects, string message, params object[] args) {
		// Copies the scene first because a script may create objects, which the GameObject
		// constructor adds to the scene; such objects miss this message. Scripts are called
		// whether or not they are enabled.
		foreach (GameObject go in objects.ToList()) {
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>()) {
				// A script without the method gives null and is skipped. An exception in one
				// script is printed, and the other scripts still run.
				MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				try {
					method?.Invoke(script, args);
				} catch (TargetInvocationException e) {
					Say("error in " + script.GetType().Name + "." + message + ": " + e.InnerException.Message);
				}
			}
		}
	}
	/// <summary>
	/// Resets asked so the request is not repeated. After the objects are built, each of Awake,
	/// OnEnable and Start runs on the whole scene before the next begins.
	/// </summary>
	void Load(int index) {
		GameObject.scene.Clear();
		GUI.drawn.Clear();
		Application.loadedLevel = index;
		Application.asked = -1;
		if (index == 0) {
			GameObject menu = Make("menu", "Untagged", 0, 0, 0);
			AudioSource sound = menu.AddComponent<AudioSource>();
			sound.clip = new AudioClip { name = "button" };
			menu.AddComponent<MainMenu>().buttonsound = sound;
		} else {
			Level(index);
		}
		Say("scene " + Application.levels[index] + " loaded");
		Send(GameObject.scene, "Awake");
		Send(GameObject.scene, "OnEnable");
		Send(GameObject.scene, "Start");
	}
	static void Level(int index) {
		GameObject control = Make("game", "game", 0, 0, 0);
		AudioSource crash = control.AddComponent<AudioSource>();
		crash.clip = new AudioClip { name = "crash" };
		game level = control.AddComponent<game>();
		level.crashsound = crash;
		level.timeLeft = 120;
		level.timerDelay = 2;
		string[] buttons = { "solyon", "sagyon", "firen", "gaz" };
		for (int i = 0; i < 4; i++) {
			// x is 20 and 160 for the first two buttons and 860 and 1000 for the last two, so the
			// pairs sit at the left and right of the 1280-wide screen.
			Make(buttons[i], "Untagged", 0, 0, 0).AddComponent<GUITexture>().pixelInset = new Rect(i * 140 + (i > 1 ? 580 : 20), 20, 120, 120);
		}
		GameObject car = Make("car", "car", 0, 0.5f, 0);
		car.AddComponent<Rigidbody>();
		Car driver = car.AddComponent<Car>();
		driver.maxAngle = 30;
		driver.maxTorque = 1000;
		driver.turnSpeed = 60;
		driver.brakeTorque = 100;
		WheelCollider[] wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++) {
			// Even i gives x 0.8 and i below 2 gives z 1.4, so wheels 0 to 3 match frontRight,
			// frontLeft, backRight and backLeft below.
			float x = i % 2 == 0 ? 0.8f : -0.8f, z = i < 2 ? 1.4f : -1.4f;
			wheels[i] = Make("wheel collider", "Untagged", x, 0, z, car).AddComponent<WheelCollider>();
			wheels[i].radius = 0.35f;
			wheels[i].suspensionDistance = 0.2f;
			Make("wheel", "Untagged", x, 0, z, car).AddComponent<Wheel>().wCollider = wheels[i];
			// Sensors sit beyond the wheels; wheel 0's is at offset (1, 0, 2.1).
			Make("corner", "carsensor", x * 1.25f, 0, z * 1.5f, car);
		}
		driver.frontRight = wheels[0];
		driver.frontLeft = wheels[1];
		driver.backRight = wheels[2];
		driver.backLeft = wheels[3];
		Make("hook", "hook", 0, 0, -2.5f, car);
		string[] views = { "main", "front", "left", "right" };
		Camera[] cameras = new Camera[4];
		for (int i = 0; i < 4; i++) {
			cameras[i] = Make(views[i], "Untagged", 0, 3, -8).AddComponent<Camera>();
		}
		CameraChanger changer = cameras[0].gameObject.AddComponent<CameraChanger>();
		changer.mainCamera = cameras[0];
		changer.frontCamera = cameras[1];
		changer.leftCamera = cameras[2];
		changer.rightCamera = cameras[3];
		// Centre y -0.5 with height 1 puts the top of the ground at y 0.
		Box("ground", "ground", 0, -0.5f, 0, 400, 1, 400);
		if (index > 1) {
			GameObject trailer = Make("trailer", "trailer", 0, 0.5f, -6);
			trailer.AddComponent<Rigidbody>();
			trailer.AddComponent<Trailer>();
			for (int i = 0; i < 5; i++) {
				// i from 0 to 3 gives the trailer's corners at x ±1 and z ±2.5; i 4 is its centre.
				Make("corner", "sensor", i > 3 ? 0 : i % 2 == 0 ? 1 : -1, 0, i > 3 ? 0 : i < 2 ? 2.5f : -2.5f, trailer);
			}
			// The guide starts at world z -2.8 and the car's hook at -2.5, 0.3 apart.
			GameObject guide = Make("guide", "guide", 0, 0, 3.2f, trailer);
			guide.AddComponent<Rigidbody>();
			guide.AddComponent<Guide>().connectSpeed = 1;
			if (index == 2) {
				GameObject cargo = Make("cargo", "cargo", 0, 1, 0, trailer);
				cargo.AddComponent<Rigidbody>();
				cargo.AddComponent<Cargo>();
			}
		}
		// Level 2 gets a car garage and a parkingspot; levels 1 and 3 get a CarParkingSpot at x 0
		// or x 10.
		if (index == 2) {
			Box("garage", "garadge", 10, 1.5f, 20, 5, 3, 7).AddComponent<Garage>().parkCar = true;
			Box("spot", "spot", -10, 1, 20, 4, 2, 8).AddComponent<parkingspot>();
		} else {
			Box("spot", "spot", index == 1 ? 0 : 10, 1, 20, 4, 2, 6).AddComponent<CarParkingSpot>();
		}
		if (index == 3) {
			Box("garage", "garadge", -10, 1.5f, 20, 4, 3, 8).AddComponent<Garage>().parkTrailer = true;
		}
	}
	static GameObject Make(string name, string tag, float x, float y, float z, GameObject parent = null) {
		GameObject go = new GameObject(name) { tag = tag };
		// The parent is set before the position, so the offset is stored relative to it. (x, y, z)
		// is added to the parent's position, with no rotation.
		go.transform.parent = parent ? parent.transform : null;
		go.transform.position = (parent ? parent.transform.position : Vector3.zero) + new Vector3(x, y, z);
		return go;
	}
	static GameObject Box(string name, string tag, float x, float y, float z, float width, float height, float length) {
		GameObject go = Make(name, tag, x, y, z);
		// The bounds stay where the box was made; moving the object later does not move them.
		go.AddComponent<Collider>().bounds = new Bounds(go.transform.position, new Vector3(width, height, length));
		return go;
	}
	/// <summary>
	/// With a car, it adds the front-left wheel's values and the first scene object with an enabled
	/// Camera. With a trailer, it adds the game script's connected flag.
	/// </summary>
	string Status() {
		string status = Application.levels[Application.loadedLevel] + " | " + string.Join(", ", GUI.drawn);
		GameObject car = GameObject.FindGameObjectWithTag("car");
		if (car) {
			WheelCollider wheel = car.GetComponent<Car>().frontLeft;
			status += " | steer " + Text(wheel.steerAngle) + " motor " + Text(wheel.motorTorque) + " brake " + Text(wheel.brakeTorque);
			status += " | camera " + GameObject.scene.Find(go => go.GetComponent<Camera>() && go.GetComponent<Camera>().enabled).name;
		}
		if (GameObject.FindGameObjectWithTag("trailer")) {
			status += " | trailer " + (GameObject.FindGameObjectWithTag("game").GetComponent<game>().connected ? "connected" : "loose");
		}
		return status;
	}
	static float Number(string text) {
		// Invariant culture, so '0.5' parses the same in any locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
	static string Text(float value) {
		// At most two decimals with no trailing zeros: 20 prints 20, -1.2 prints -1.2 and 1.234
		// prints 1.23.
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}
	void Say(string line) {
		output.WriteLine(line);
	}
}

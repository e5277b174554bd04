/*
 * Runs one parking level. Update counts timeLeft down and checks the carParked and trailerParked
 * flags, which other code sets. On success or failure the outcome methods stop the countdown and
 * start a second delay timer. Once timerDelay seconds pass, Update reloads the scene if
 * restartLevel is set, or moves to the next one if nextLevel is set. OnGUI draws the clock, the
 * park-status labels and the outcome panels, laid out in a 640x400 space and scaled to the screen.
 * It also toggles a help pause that freezes Time.timeScale.
 */
using System;
using UnityEngine;

[Serializable]
public class game : MonoBehaviour {
	bool restartLevel;

	bool nextLevel;

	bool setTimer;

	/// <summary>
	/// Seconds counted toward timerDelay while setTimer is on; it goes back to 0 each time the
	/// delay fires.
	/// </summary>
	float timer;

	public float timerDelay;

	bool runTimer = true;

	Chartboost.CBBinding csScript;

	public AudioSource crashsound;

	public AudioSource buttonsound;

	/// <summary>
	/// Remaining seconds. Update splits it into min and sec before taking off this frame's time, so
	/// the clock shows the value from the previous frame.
	/// </summary>
	public float timeLeft;

	int min;

	int sec;

	public GUISkin skin;

	bool outOfTime;

	bool crashed;

	bool cargoLost;

	GameObject trailerObject;

	GameObject carObject;

	[HideInInspector]
	public bool carParked;

	[HideInInspector]
	public bool trailerParked;

	Car carScript;

	bool isTrailer;

	[HideInInspector]
	public bool connected;

	public Texture2D helpTexture;

	public Texture2D restartTexture;

	public Texture2D homeTexture;

	public Texture2D pauseTexture;

	public Texture2D freegame;

	/// <summary>
	/// Design resolution for every GUI rect; OnGUI divides the screen size by these values to get
	/// its scale.
	/// </summary>
	public float originalWidth = 640f;

	public float originalHeight = 400f;

	Vector3 scale;

	bool help;

	public virtual void Awake() {
		// Needs an object tagged "car" with a Car component; without one, this line throws.
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		Chartboost.CBBinding.cacheInterstitial("default");
	}
	public virtual void Start() {
		// Only whether a trailer-tagged object exists matters here. If one does, Update needs both
		// vehicles parked.
		GameObject trailerObject = GameObject.FindGameObjectWithTag("trailer");
		if (trailerObject) {
			isTrailer = true;
		}
	}
	public virtual void Update() {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			// If the ad SDK handles the back key, the press is used up and the app keeps running.
			if (Chartboost.CBBinding.onBackPressed()) {
				return;
			}
			Application.Quit();
		}
		// Example: timeLeft 125.7 gives min 2 and sec 5.
		min = (int)(timeLeft/60);
		sec = (int)(timeLeft%60);
		if (runTimer) {
			if (timeLeft>0) {
				timeLeft -= Time.deltaTime;
			}else {
				// Sets the clock to zero and calls OutOfTime, which clears runTimer, so this
				// branch runs only once.
				timeLeft = 0;
				OutOfTime();
			}
		}
		if (setTimer) {
			if (timer<timerDelay) {
				timer += Time.deltaTime;
			}else {
				timer = 0;
				if (restartLevel) {
					RestartLevel();
				}else {
					if (nextLevel) {
						LoadNewLevel();
					}
				}
			}
		}
		// After a crash, lost cargo or the clock running out, parking no longer clears the level.
		if (crashed || cargoLost || outOfTime) {
			return;
		}
		if (isTrailer) {
			// This check passes on every frame the flags stay set, so NextLevel and
			// carScript.Clear run again each frame until the scene changes.
			if (carParked && trailerParked) {
				NextLevel();
			}
		}else {
			if (carParked) {
				NextLevel();
			}
		}
	}
	public virtual void Pause() {
		carScript.Pauses();
	}
	public virtual void OutOfTime() {
		// Each outcome method sets its own flag for OnGUI, starts the delay timer and stops the
		// countdown.
		outOfTime = true;
		setTimer = true;
		runTimer = false;
		carScript.OutOfTime();
	}
	public virtual void CargoLost() {
		cargoLost = true;
		setTimer = true;
		runTimer = false;
	}
	public virtual void Crashed() {
		// Plays the clip of this object's own AudioSource through crashsound.
		crashsound.PlayOneShot(audio.clip);
		crashed = true;
		setTimer = true;
		runTimer = false;
	}
	public virtual void NextLevel() {
		nextLevel = true;
		setTimer = true;
		runTimer = false;
		carScript.Clear();
	}
	public virtual void RestartLevel() {
		// Reloading the scene resets all state in this component.
		Application.LoadLevel(Application.loadedLevel);
	}
	public virtual void LoadNewLevel() {
		int lastLevel = Application.levelCount;
		int currentLevel = Application.loadedLevel;
		lastLevel--;
		// Example: with 5 scenes, lastLevel is 4. Scene 3 loads scene 4, and scene 4 wraps back to
		// scene 0.
		if (currentLevel<lastLevel) {
			Application.LoadLevel(currentLevel+1);
		}else {
			Application.LoadLevel(0);
		}
	}
	public virtual void OnEnable() {
		Chartboost.CBBinding.init();
	}
	public virtual void OnDisable() {
	}
	public virtual void OnGUI() {
		// Example: on a 1280x800 screen the scale is (2, 2, 1), so a rect at x 10 is drawn at
		// pixel 20.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		// Saved here and put back at the end, so the scaling does not carry into other GUI
		// drawing.
		Matrix4x4 svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		GUI.skin = skin;
		string timeText = FormatTime();
		GUI.Label(new Rect(0.0f, 10.0f, 10.0f, 10.0f), timeText, "time");
		if (GUI.Button(new Rect(20.0f, 40.0f, 70.0f, 95.0f), "CACHE")) {
			Chartboost.CBBinding.cacheInterstitial("default");
		}
		// Pausing sets timeScale to 0, which stops the Time.deltaTime timers. Resuming turns
		// runTimer and setTimer back on.
		if (GUI.Button(new Rect(10.0f, 10.0f, 70.0f, 95.0f), pauseTexture, "HELP")) {
			if (help) {
				help = false;
				setTimer = true;
				runTimer = true;
				Time.timeScale = 1.0f;
			}else {
				help = true;
				setTimer = false;
				runTimer = false;
				Time.timeScale = 0.0f;
			}
		}
		if (!carParked) {
			GUI.Label(new Rect(850.0f, 400.0f, 178.0f, 58.0f), string.Empty, "cnpark");
		}else {
			GUI.Label(new Rect(850.0f, 400.0f, 178.0f, 58.0f), string.Empty, "cpark");
		}
		if (isTrailer) {
			if (connected) {
				if (!trailerParked) {
					GUI.Label(new Rect(800.0f, 500.0f, 217.0f, 30.0f), string.Empty, "tnpark");
				}else {
					GUI.Label(new Rect(800.0f, 500.0f, 217.0f, 30.0f), string.Empty, "tpark");
				}
			}else {
				if (!trailerParked) {
					GUI.Label(new Rect(800.0f, 500.0f, 217.0f, 30.0f), string.Empty, "tnpark");
				}else {
					GUI.Label(new Rect(800.0f, 500.0f, 217.0f, 30.0f), string.Empty, "tpark");
				}
			}
		}
		// Only one outcome panel shows, checked in this order: crash, time, cargo. Each panel asks
		// for the interstitial on every GUI pass while it is shown.
		if (crashed) {
			Chartboost.CBBinding.showInterstitial("default");
			GUI.Label(new Rect(200.0f, 150.0f, 700.0f, 328.0f), string.Empty, "crashed");
			if (GUI.Button(new Rect(400.0f, 400.0f, 256.0f, 61.0f), restartTexture, "restart")) {
				RestartLevel();
			}
			if (GUI.Button(new Rect(500.0f, 580.0f, 171.0f, 136.0f), homeTexture, "home")) {
				Application.LoadLevel("MainMenu");
			}
			if (GUI.Button(new Rect(400.0f, 500.0f, 356.0f, 60.0f), freegame, "free game")) {
				Chartboost.CBBinding.showMoreApps();
			}
		}else {
			if (outOfTime) {
				Chartboost.CBBinding.showInterstitial("default");
				GUI.Label(new Rect(200.0f, 150.0f, 700.0f, 328.0f), string.Empty, "outoftime");
				if (GUI.Button(new Rect(400.0f, 400.0f, 256.0f, 61.0f), restartTexture, "restart")) {
					RestartLevel();
				}
				if (GUI.Button(new Rect(500.0f, 580.0f, 171.0f, 136.0f), homeTexture, "home")) {
					Application.LoadLevel("MainMenu");
				}
				if (GUI.Button(new Rect(400.0f, 500.0f, 356.0f, 60.0f), freegame, "free game")) {
					Chartboost.CBBinding.showMoreApps();
				}
			}else {
				if (cargoLost) {
					Chartboost.CBBinding.showInterstitial("default");
					GUI.Label(new Rect(200.0f, 150.0f, 700.0f, 328.0f), string.Empty, "cargolost");
					if (GUI.Button(new Rect(400.0f, 400.0f, 256.0f, 61.0f), restartTexture, "restart")) {
						RestartLevel();
					}
					if (GUI.Button(new Rect(500.0f, 580.0f, 171.0f, 136.0f), homeTexture, "home")) {
						Application.LoadLevel("MainMenu");
					}
					if (GUI.Button(new Rect(400.0f, 500.0f, 356.0f, 60.0f), freegame, "free game")) {
						Chartboost.CBBinding.showMoreApps();
					}
				}
			}
		}
		// Checked on its own, so the cleared banner can draw on top of an outcome panel.
		if (nextLevel) {
			GUI.Label(new Rect(200.0f, 200.0f, 700.0f, 328.0f), string.Empty, "clear");
		}
		if (help) {
			GUI.Label(new Rect(200.0f, 200.0f, 700.0f, 328.0f), helpTexture, "help");
		}
		GUI.matrix = svMat;
	}
	public virtual string FormatTime() {
		string returnValue = null;
		// Pads to two digits: min 3 and sec 7 give "03:07", and min 12 stays "12:".
		if (min<10) {
			returnValue = "0"+min.ToString()+":";
		}else {
			returnValue = min.ToString()+":";
		}
		if (sec<10) {
			returnValue = returnValue+"0"+sec.ToString();
		}else {
			returnValue = returnValue+sec.ToString();
		}
		return returnValue;
	}
}

/*
 * Drives the game end to end through Player.Command and checks the printed status and event lines.
 * xUnit makes a new GameTests instance for each test, so each test gets a fresh Player whose
 * constructor resets the stub's static state and loads the menu. Play clears the captured output
 * first, so its result holds only what those commands printed. Between calls the tests read or set
 * script fields found by tag.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the game does, played through the player's own scenes and commands.</summary>
public class GameTests {
	StringWriter output = new StringWriter();

	Player player;

	public GameTests() {
		player = new Player(output);
	}
	string Play(params string[] commands) {
		output.GetStringBuilder().Clear();
		foreach (string command in commands) {
			player.Command(command);
		}
		return output.ToString();
	}
	/// <summary>
	/// LoadLevel only records the request; the level is built when the frame ends, so after Start
	/// the new scene's Awake, OnEnable and Start have run but none of its frames has.
	/// </summary>
	void Start(int level) {
		Application.LoadLevel(level);
		Play("frames 1");
	}
	static T Find<T>(string tag) where T : Component {
		return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
	}
	/// <summary>
	/// At the normal timeScale, 50 frames of 0.02 s make one second.
	/// </summary>
	void AssertClockStopped() {
		float left = Find<game>("game").timeLeft;
		Play("frames 50");
		Assert.Equal(left, Find<game>("game").timeLeft);
	}
	[Fact]
	public void MenuPlaysTheButtonSoundAndLoadsLevel1() {
		Assert.Contains("MainMenu | logo, PLAY GAME", Play("frames 1"));
		string played = Play("click PLAY GAME");
		Assert.Contains("sound button", played);
		Assert.Contains("scene Level 1 loaded", played);
	}
	[Fact]
	public void ClockCountsDownAndRunsOut() {
		Start(1);
		// 125.7 seconds is expected to show as 02:05, two minutes and five seconds.
		Find<game>("game").timeLeft = 125.7f;
		Assert.Contains("02:05", Play("frames 1"));
		Find<game>("game").timeLeft = 0.01f;
		string over = Play("touch gaz", "frames 3");
		Assert.Contains("ad showInterstitial default", over);
		Assert.Contains("00:00, CACHE, HELP, cnpark, outoftime, restart, home, free game", over);
		Assert.Contains("motor 0 ", over);
	}
	[Fact]
	public void DriveGivesTorqueSteersAndBrakes() {
		Start(1);
		Assert.Contains("steer 0 motor 20 brake 0", Play("touch gaz", "frames 1"));
		Assert.Contains("motor 0 ", Play("release"));
		Assert.Contains("motor -20 ", Play("touch firen", "frames 1"));
		Assert.Contains("motor 0 brake 100", Play("key space", "frames 1"));
		Play("unkey", "release", "touch solyon");
		// 1.2 equals turnSpeed 60 times one 0.02 s frame; later frames reach maxAngle 30 and stay
		// there.
		Assert.Contains("steer -1.2 ", Play("frames 1"));
		Assert.Contains("steer -30 ", Play("frames 30"));
		Assert.Contains("steer -30 ", Play("frames 1"));
	}
	[Fact]
	public void WheelsSitOnTheGroundTurnAndRoll() {
		Start(1);
		Wheel wheel = GameObject.Find("wheel").GetComponent<Wheel>();
		Play("frames 1");
		// 0.35 is the wheel radius above the ground's top at y 0.
		Assert.Equal(0.35f, wheel.transform.position.y, 3);
		Play("touch sagyon", "frames 1", "release");
		wheel.wCollider.rpm = 50;
		Play("frames 2");
		Quaternion turned = Quaternion.Euler(6, 1.2f, 0), now = wheel.transform.rotation;
		Assert.Equal(new[] { turned.x, turned.y, turned.z, turned.w }, new[] { now.x, now.y, now.z, now.w }, (a, b) => System.Math.Abs(a - b) < 1e-4);
		Play("move car 0 10 0", "frames 1");
		Assert.Equal(9.8f, wheel.transform.position.y, 3);
	}
	[Fact]
	public void CameraButtonGoesRound() {
		Start(1);
		string views = Play("click Camera", "click Camera", "click Camera", "click Camera");
		// Each command prints one status line, so the camera names come out in click order.
		Assert.Equal(new[] { "front", "left", "right", "main" }, views.Split('\n').Where(l => l != "").Select(l => l.Split("camera ")[1]));
	}
	[Fact]
	public void CrashOnObstaclesOnly() {
		Start(2);
		// Level 2 has no crate object, so hit makes one tagged crate.
		Assert.DoesNotContain("sound", Play("hit car garadge", "hit car ground", "hit trailer crate", "frames 1"));
		Assert.Contains("sound crash", Play("touch gaz", "hit trailer garadge"));
		string after = Play("frames 1");
		Assert.Contains("crashed", after);
		Assert.Contains("motor 0 ", after);
		AssertClockStopped();
		Start(1);
		Assert.Contains("sound crash", Play("hit car cone"));
	}
	[Fact]
	public void CargoLostOnAnythingButTrailerOrCrate() {
		Start(2);
		Assert.DoesNotContain("cargolost", Play("hit cargo trailer", "hit cargo crate", "frames 1"));
		string lost = Play("touch gaz", "hit cargo ground", "frames 1");
		Assert.Contains("cargolost", lost);
		Assert.Contains("motor 0 ", lost);
		AssertClockStopped();
	}
	[Fact]
	public void PanelButtonsRestartGoHomeAndShowAds() {
		Start(1);
		Play("hit car wall", "frames 1");
		Assert.Contains("ad showMoreApps", Play("click free game"));
		Assert.Contains("ad cacheInterstitial default", Play("click CACHE"));
		Assert.Contains("scene Level 1 loaded", Play("click restart"));
		Play("hit car pipe", "frames 1");
		Assert.Contains("scene MainMenu loaded", Play("click home"));
	}
	[Fact]
	public void HookConnectsWithinReachAndLetsGo() {
		Start(2);
		Transform guide = Find<Transform>("guide"), hook = Find<Transform>("hook");
		Assert.Contains("trailer connected", Play("click HOOK", "frames 60"));
		Play("move car 5 0.5 3");
		Assert.Equal(0, Vector3.Distance(guide.position, hook.position), 3);
		Assert.Contains("trailer loose", Play("click HOOK", "frames 1"));
		Start(2);
		// With the trailer at z -7 the guide sits at z -3.8, 1.3 from the hook at -2.5 instead of
		// the starting 0.3.
		Assert.Contains("trailer loose", Play("move trailer 0 0.5 -7", "click HOOK", "frames 60"));
	}
	[Fact]
	public void ParkingTheCarClearsLevel1() {
		Start(1);
		// Level 1's spot spans z 17 to 23. With the car at z 16 its rear sensors sit at z 13.9,
		// outside; at z 20 every sensor is inside, and a z velocity of 1 still keeps it from
		// counting.
		Assert.Contains("cnpark", Play("move car 0 0.5 16", "frames 1"));
		Assert.Contains("cnpark", Play("move car 0 0.5 20 1", "frames 1"));
		Assert.Contains("cpark", Play("move car 0 0.5 20", "frames 1"));
		Assert.Contains("cpark, clear, HOOK, Camera | steer 0 motor 0 brake 100", Play("touch gaz", "frames 2"));
		// 105 frames of 0.02 s make 2.1 s.
		Assert.Contains("scene Level 2 loaded", Play("frames 105"));
		Start(1);
		Assert.DoesNotContain("clear", Play("hit car wall", "move car 0 0.5 20", "frames 2"));
	}
	[Fact]
	public void TrailerLevelClearsWithBothParkedThenGoesHome() {
		Start(3);
		// Level 3's trailer garage spans x -12 to -8 and z 16 to 24, which holds all five trailer
		// sensors at this spot.
		string trailerOnly = Play("move trailer -10 0.5 20", "frames 5");
		Assert.Contains("tpark", trailerOnly);
		Assert.DoesNotContain("clear", trailerOnly);
		Assert.Contains("cpark, tpark, clear", Play("move car 10 0.5 20", "frames 2"));
		Assert.Contains("scene MainMenu loaded", Play("frames 105"));
	}
	[Fact]
	public void HelpStopsTheClock() {
		Start(1);
		Assert.Contains("help", Play("click HELP"));
		AssertClockStopped();
		float left = Find<game>("game").timeLeft;
		Play("click HELP", "frames 100");
		// HELP clicked again lets the clock run, and 100 frames take off 2 seconds.
		Assert.Equal(left - 2, Find<game>("game").timeLeft, 2);
	}
	[Fact]
	public void PauseTakesTheMotorOff() {
		Start(1);
		Assert.Contains("motor 20 ", Play("touch gaz", "frames 1"));
		Find<game>("game").Pause();
		Assert.Contains("motor 0 ", Play("frames 2"));
		Assert.Contains("motor 0 ", Play("frames 10"));
	}
	[Fact]
	public void EscapeClosesTheInterstitialElseQuits() {
		Start(1);
		// The first escape is answered by the stub's onBackPressed closing the interstitial, so
		// only the second escape ends the player.
		Play("hit car block", "frames 1", "click restart");
		string back = Play("escape");
		Assert.Contains("onBackPressed", back);
		Assert.DoesNotContain("quit", back);
		Assert.EndsWith("quit\n", Play("escape"));
		Assert.True(player.quit);
	}
}

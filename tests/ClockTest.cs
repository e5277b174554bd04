using UnityEngine;
using Xunit;

public class ClockTest {
	[Fact]
	public void ShowsTheTimeLeftAsMinutesAndSeconds() {
		GameObject.scene.Clear();
		new GameObject("car") { tag = "car" }.AddComponent<Car>();
		game level = new GameObject("game") { tag = "game" }.AddComponent<game>();
		level.Awake();
		level.timeLeft = 125.7f;
		level.Update();
		Assert.Equal("02:05", level.FormatTime());
	}
}

/*
 * Tests for the Timer and the static Utils helpers, driven by simulated frames, keys, screen size
 * and reachability. The Timer checks cover pausing, interval toggling and clamping, and the Utils
 * checks cover mapping a 960×640 reference screen onto the real one.
 */
using UnityEngine;
using Xunit;

public class RuleTests : SceneTest
{
	[Fact]
	public void TimerLeavesOutPausesTogglesOncePerIntervalAndResetsOutOfRange()
	{
		Timer timer = Scenes.Make<Timer>("Timer");
		Engine.Step(0.25f);
		// The quarter-second first step is left out, so ten run seconds read as 10.
		Engine.Run(10);
		Assert.Equal(10, timer.GetElapsedTime());
		timer.pause();
		Engine.Run(5);
		Assert.Equal(10, timer.GetElapsedTime());
		timer.resume();
		Engine.Run(2);
		Assert.Equal(12f, timer.GetElapsedSeconds());

		timer.SetTimeDuration(5);
		// Toggle is true on its first call and then false until the full 5-second interval has
		// passed.
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		Engine.Run(4);
		Assert.False(timer.Toggle());
		Engine.Run(1);
		Assert.True(timer.Toggle());

		timer.Increment(3);
		Assert.Equal(14, timer.GetElapsedTime());
		timer.Increment(100);
		// Going past the range resets the elapsed time to 0 in either direction.
		Assert.Equal(0, timer.GetElapsedTime());
		timer.Decrement(4);
		Assert.Equal(4, timer.GetElapsedTime());
		timer.Decrement(100);
		Assert.Equal(0, timer.GetElapsedTime());
	}

	[Fact]
	public void UtilsMapsTheReferenceScreenReadsTheBackKeyAndTheConnection()
	{
		Screen.width = 1280;
		Screen.height = 720;
		// 480 of the 960-wide reference becomes 480·1280/960 = 640 on a 1280-wide screen.
		Assert.Equal(640, Utils.getX(480), 3);
		Assert.Equal(360, Utils.getY(320), 3);
		Assert.Equal(90 * 640 / 960f * 1280 / 720, Utils.getMultiResX(90), 3);
		Assert.Equal(90 * 960 / 640f * 720 / 1280, Utils.getMultiResY(90), 3);
		Transform t = Scenes.Make("Object").transform;
		t.localScale = new Vector3(3, 2, 1);
		t.localPosition = new Vector3(30, 5, 1);
		// Only the x scale and x position are rescaled; y and z keep their values.
		Utils.makeMultiresObject(t);
		Assert.Equal(3 * 640 / 960f * 1280 / 720, t.localScale.x, 3);
		Assert.Equal(30 * 640 / 960f * 1280 / 720, t.localPosition.x, 3);
		Assert.Equal(new[] { 2f, 1f, 5f, 1f }, new[] { t.localScale.y, t.localScale.z, t.localPosition.y, t.localPosition.z });

		Engine.Press(KeyCode.Escape);
		Assert.True(new Utils().isBackKeyPressed());
		Engine.Step();
		// The back key counts only in the frame it was pressed.
		Assert.False(new Utils().isBackKeyPressed());

		Assert.False(Utils.isInternetConnected());
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.True(Utils.isInternetConnected());
	}
}

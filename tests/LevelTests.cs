/*
 * Tests that play Level1 through its scripts: the objective panel, the sixty-second timer, the
 * plower clearing mud and parking, and the Main Camera handing over between machines. The host's
 * part is played by sending triggers, setting wheel rpm and running frames of 1/64 s.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
	[Fact]
	public void OkOnTheObjectiveStartsTheMachineAndTheTimer()
	{
		PlayerPrefs.SetString("Objective", "Clear Path through Mud");
		Load("Level1");
		Assert.Equal("Clear Path through Mud", Find<Text>("Objective Text").text);
		Scenes.Click("OK");
		Assert.Null(GameObject.Find("Objective"));
		Assert.NotNull(GameObject.Find("Controls"));
		Assert.Null(GameObject.Find("Camera"));
		Assert.True(GameObject.Find("EngineStart").audio.isPlaying);
		Assert.True(GameObject.Find("EngineSound").audio.isPlaying);
		// 64 frames.
		Engine.Run(1);
		Assert.True(GameObject.Find("Bar").transform.localScale.x < 1);
	}

	[Fact]
	public void LevelTimerLosesASliceEachSecondAndFailsWhenItRunsOut()
	{
		Load("Level1");
		Transform bar = GameObject.Find("Bar").transform;
		Find<LevelTimerScript>("Timer").StartTimer();
		Engine.Run(1);
		// One second takes 1/60 off the bar, so the full bar lasts sixty seconds.
		Assert.Equal(1 - 1 / 60f, bar.localScale.x, 5);
		// After 58.5 s in total the timer has not run out; after 60.5 s the fail dialog is open.
		Engine.Run(57.5f);
		Assert.Null(GameObject.Find("GameFail"));
		Engine.Run(2);
		Assert.NotNull(GameObject.Find("GameFail"));
	}

	[Fact]
	public void PlowerClearsMudWhileItsWheelTurnsThenHandsOver()
	{
		Load("Level1");
		PlowerCollisionDetection plower = Find<PlowerCollisionDetection>("Plower");
		Transform first = plower.sandTargets.GetChild(0), second = plower.sandTargets.GetChild(1);
		BoxCollider mud = first.FindChild("Road").FindChild("road mud1").GetComponent<BoxCollider>();
		// The wheel's rpm is still 0, so this trigger leaves the road at 0.15.
		plower.SendMessage("OnTriggerStay", mud);
		Assert.Equal(0.15f, first.FindChild("Road").localScale.x);

		plower.GetComponent<TruckController>().wheelFL.rpm = 30;
		plower.SendMessage("OnTriggerStay", mud);
		Assert.Equal(0.15f - 1 / 300f, first.FindChild("Road").localScale.x, 5);
		while (mud)
			plower.SendMessage("OnTriggerStay", mud);
		// Clearing the first mud hides its pointer and lights the second one.
		Assert.False(first.GetChild(0).gameObject.activeInHierarchy);
		Assert.True(second.GetChild(0).gameObject.activeInHierarchy);
		// The level is not complete while the second mud remains.
		Engine.Run(1.5f);
		Assert.Null(GameObject.Find("LevelComplete"));

		mud = second.FindChild("Road").FindChild("road mud1").GetComponent<BoxCollider>();
		while (mud)
			plower.SendMessage("OnTriggerStay", mud);
		Engine.Run(1.1f);
		Assert.NotNull(GameObject.Find("LevelComplete"));
		Assert.Equal(2, PlayerPrefs.GetInt("Levels Unlocked"));
	}

	[Fact]
	public void PlowerParkingSpotHandsOver()
	{
		Load("Level1");
		// The parking spot is found by its parent's name, so the collider sits under an object
		// called "PlowerParkingSpot".
		Collider spot = Scenes.Make<BoxCollider>("Spot", Scenes.Make("PlowerParkingSpot"));
		GameObject.Find("Plower").SendMessage("OnTriggerEnter", spot);
		Assert.True(GameObject.Find("Plower").rigidbody.isKinematic);
		Engine.Run(1.1f);
		Assert.NotNull(GameObject.Find("LevelComplete"));
	}

	[Fact]
	public void MainCameraHandsOverToTheNextMachineThenCompletesTheLevel()
	{
		Load("Level1");
		MainCameraScript mainCamera = Find<MainCameraScript>("Main Camera");
		TruckCollisionDetection truck = Scenes.Make<TruckCollisionDetection>("Truck");
		truck.sandTargets = Scenes.Make("Truck Targets").transform;
		// The truck's targets start hidden. The first ChangeTarget sends ActivateParkingSpot to
		// the truck, which shows them; the second goes past the last machine and opens the
		// level-complete dialog.
		truck.sandTargets.gameObject.SetActive(false);
		mainCamera.machines = new[] { GameObject.Find("Plower"), truck.gameObject };
		mainCamera.SendMessage("ChangeTarget");
		Assert.True(truck.sandTargets.gameObject.activeInHierarchy);
		Assert.Null(GameObject.Find("LevelComplete"));
		mainCamera.SendMessage("ChangeTarget");
		Assert.NotNull(GameObject.Find("LevelComplete"));
	}
}

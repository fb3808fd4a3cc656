/*
 * Tests for the later levels' machines: each is built from bare objects inside level 1's scene,
 * driven with trigger messages, button handlers and simulated time, and checked through its poses,
 * sprites and shown objects. The excavator and truck share one setup, because the excavator's last
 * drop is what reveals the truck's parking targets. The roller and painter each get a scene where
 * they are the Main Camera's only machine, so finishing their targets brings up the LevelComplete
 * panel.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The machines of the later levels, built into level 1's scene beside its dialogs and Main Camera.
/// </summary>
public class MachineTests : SceneTest
{
	/// <summary>
	/// Filled by BuildExcavatorAndTruck and read by the excavator and truck tests, so each of those
	/// tests must call it first.
	/// </summary>
	ExcavatorController excavator;
	ExcavatorHandCollider hand;
	TruckCollisionDetection truck;

	/// <summary>
	/// Builds the excavator as a Base, Arm, ForeArm, Hand chain, with its cameras and bucket sand
	/// hidden. It also builds a truck whose two parking spots each hold a Marker, a Sand pile and a
	/// Spot collider, in that child order. Then it lists both machines with the Main Camera and
	/// runs one frame.
	/// </summary>
	void BuildExcavatorAndTruck()
	{
		Load("Level1");
		GameObject body = Scenes.Make("Excavator");
		body.AddComponent<Rigidbody>();
		body.AddComponent<AudioSource>();
		body.AddComponent<ExcavatorCollisionDetection>();
		excavator = body.AddComponent<ExcavatorController>();
		excavator.base1 = Scenes.Make("Base", body).transform;
		excavator.arm = Scenes.Make("Arm", excavator.base1.gameObject);
		excavator.foreArm = Scenes.Make("ForeArm", excavator.arm);
		excavator.hand = Scenes.Make("Hand", excavator.foreArm);
		hand = excavator.hand.AddComponent<ExcavatorHandCollider>();
		hand.sandPointer = Scenes.Make("Sand Pointer");
		hand.truckPointer = Scenes.Make("Truck Pointer");
		hand.truckPointer.SetActive(false);
		// The controls come from level 1's own Canvas, so Load must run first; the two buttons
		// call the excavator's own Up and Down handlers when clicked.
		excavator.controls = GameObject.Find("Canvas").transform.FindChild("Controls").gameObject;
		excavator.upButton = Scenes.MakeButton("Up", excavator.controls, excavator.UpButton);
		excavator.downButton = Scenes.MakeButton("Down", excavator.controls, excavator.DownButton);
		excavator.cam = Scenes.Make("Excavator Camera");
		excavator.cam1 = Scenes.Make("Arm Camera");
		excavator.sand = Scenes.Make("Bucket Sand");
		excavator.sandParticles = Scenes.Make("Bucket Particles");
		// The truck is handed this same object below, so the excavator and truck both act on one
		// truck-sand object.
		excavator.truckSand = Scenes.Make("Truck Sand");
		foreach (GameObject go in new[] { excavator.cam, excavator.cam1, excavator.sand, excavator.sandParticles })
			go.SetActive(false);

		truck = Scenes.Make<TruckCollisionDetection>("Truck");
		truck.gameObject.AddComponent<Rigidbody>();
		Scenes.Make("Camera", truck.gameObject);
		truck.container = Scenes.Make("Container", truck.gameObject);
		truck.sandParticles = Scenes.Make<ParticleSystem>("Particles", truck.gameObject).gameObject;
		truck.cam = Scenes.Make("Truck Camera");
		truck.truckSand = excavator.truckSand;
		truck.sandTargets = Scenes.Make("Truck Targets").transform;
		for (int i = 0; i < 2; i++) {
			GameObject spot = Scenes.Make("TruckParkingSpot", truck.sandTargets.gameObject);
			// Only the first spot starts lit; the truck test expects the second Marker to come on
			// once the first spot is done.
			Scenes.Make("Marker", spot).SetActive(i == 0);
			GameObject pile = Scenes.Make("Sand", spot);
			// Piles start hidden at zero scale; the truck test expects the first one at full x and
			// y scale after tipping.
			pile.transform.localScale = Vector3.zero;
			pile.SetActive(false);
			Scenes.Make<BoxCollider>("Spot", spot);
		}
		// Child 1 of each spot is its Sand pile, because Marker was made before it.
		truck.sand = truck.sandTargets.GetChild(0).GetChild(1).gameObject;
		// The targets stay hidden until the excavator's drop reveals them, which the first test
		// checks.
		truck.sandTargets.gameObject.SetActive(false);
		// The order gives the excavator first and the truck second.
		Find<MainCameraScript>("Main Camera").machines = new[] { body, truck.gameObject };
		Engine.Step();
	}

	/// <summary>Level 1's scene with the machine as the only one its Main Camera hands over from.</summary>
	static T MakeOnlyMachine<T>(string name) where T : Component, new()
	{
		Load("Level1");
		T machine = Scenes.Make<T>(name);
		machine.gameObject.AddComponent<Rigidbody>();
		Find<MainCameraScript>("Main Camera").machines = new[] { machine.gameObject };
		return machine;
	}

	[Fact]
	public void ExcavatorParksDigsAndDropsSandThenHandsOverToTheTruck()
	{
		BuildExcavatorAndTruck();
		GameObject spot = Scenes.Make("ExcavatorParkingSpot");
		spot.transform.position = new Vector3(5, 0, 7);
		spot.transform.eulerAngles = new Vector3(0, 90, 0);
		GameObject pointer = Scenes.Make("Target Pointer", spot);
		// The message is sent straight to the excavator, so no physics step is needed; the
		// excavator is expected to take the spot's x, z and 90° yaw and then hold still.
		excavator.SendMessage("OnTriggerEnter", Scenes.Make<BoxCollider>("Spot", spot));
		Assert.True(excavator.rigidbody.isKinematic);
		Assert.Equal(new[] { 5f, 7f, 90f }, new[] { excavator.transform.position.x, excavator.transform.position.z, excavator.transform.eulerAngles.y });
		Assert.True(excavator.cam1.activeInHierarchy);
		Assert.False(excavator.controls.activeInHierarchy);
		Assert.False(pointer.activeInHierarchy);

		excavator.LeftButtonDown();
		// One second turning left and a quarter second turning right leave the base at a yaw of
		// -7.5°, and the engine sound stops once both buttons are released.
		Engine.Run(1);
		excavator.LeftButtonUp();
		excavator.RightButtonDown();
		Engine.Run(0.25f);
		excavator.RightButtonUp();
		Assert.Equal(-7.5f, excavator.base1.localEulerAngles.y, 3);
		Assert.False(excavator.audio.isPlaying);

		excavator.DownButton();
		Engine.Run(1);
		// Up is pressed while the arm is still lowering. At this point the Down sprite reads "down
		// disable" and Up has no sprite, and "up" returns only after the arm settles.
		excavator.UpButton();
		Assert.Equal("down disable", excavator.downButton.image.sprite.name);
		Assert.Null(excavator.upButton.image.sprite);
		Engine.Run(2.25f);
		Assert.Equal(new[] { 358f, 352f, 40f }, new[] { excavator.arm.transform.localEulerAngles.x, excavator.foreArm.transform.localEulerAngles.x, excavator.hand.transform.localEulerAngles.x });
		Assert.Equal("up", excavator.upButton.image.sprite.name);

		// Touching the mud shows the truck pointer. After that Down adds no tween, while Up lifts
		// the arm to 329°, and a second Up adds nothing.
		hand.SendMessage("OnTriggerEnter", Scenes.Make<BoxCollider>("road mud4", Scenes.Make("Mud")));
		Assert.True(hand.truckPointer.activeInHierarchy);
		excavator.DownButton();
		Assert.Null(excavator.arm.GetComponent<iTween>());
		excavator.UpButton();
		Engine.Run(3.25f);
		Assert.Equal(329, excavator.arm.transform.localEulerAngles.x);
		excavator.UpButton();
		Assert.Null(excavator.arm.GetComponent<iTween>());

		// Reaching the tipper turns the bucket sand on right away with Up. The particles and the
		// "down" sprite are expected by 4.75 s, and the truck targets only half a second later.
		hand.SendMessage("OnTriggerEnter", Scenes.Make<BoxCollider>("tipper"));
		Assert.Equal("up", excavator.upButton.image.sprite.name);
		excavator.UpButton();
		Assert.True(excavator.sand.activeInHierarchy);
		Engine.Run(4.75f);
		Assert.True(excavator.sandParticles.activeInHierarchy);
		Assert.Equal("down", excavator.downButton.image.sprite.name);
		Assert.False(truck.sandTargets.gameObject.activeInHierarchy);
		Engine.Run(0.5f);
		Assert.True(truck.sandTargets.gameObject.activeInHierarchy);
	}

	[Fact]
	public void TruckTipsSandAtEachLitSpotThenHandsOver()
	{
		BuildExcavatorAndTruck();
		// Called once before the truck reaches its first spot.
		Find<MainCameraScript>("Main Camera").ChangeTarget();
		Transform first = truck.sandTargets.GetChild(0), second = truck.sandTargets.GetChild(1);
		// Entering the lit spot holds the truck still, turns its Marker off and starts the
		// particles. The container tips to 324° by 3.75 s and is level again 1.75 s later, when
		// the second Marker lights and the truck is free.
		truck.SendMessage("OnTriggerEnter", first.FindChild("Spot").GetComponent<Collider>());
		Assert.True(truck.rigidbody.isKinematic);
		Assert.False(first.GetChild(0).gameObject.activeInHierarchy);
		Assert.True(truck.sandParticles.GetComponent<ParticleSystem>().isPlaying);
		Engine.Run(3.75f);
		Assert.Equal(324, truck.container.transform.localEulerAngles.x);
		Assert.Equal(new[] { 1f, 1f }, new[] { first.GetChild(1).localScale.x, first.GetChild(1).localScale.y });
		Assert.False(second.GetChild(0).gameObject.activeInHierarchy);
		Engine.Run(1.75f);
		Assert.Equal(0, truck.container.transform.localEulerAngles.x);
		Assert.True(second.GetChild(0).gameObject.activeInHierarchy);
		Assert.False(truck.rigidbody.isKinematic);

		truck.SendMessage("OnTriggerEnter", second.FindChild("Spot").GetComponent<Collider>());
		Assert.True(second.GetChild(1).gameObject.activeInHierarchy);
		// LevelComplete is expected between 5.9 s and 6.1 s after the truck enters the second
		// spot.
		Engine.Run(5.9f);
		Assert.Null(GameObject.Find("LevelComplete"));
		Engine.Run(0.2f);
		Assert.NotNull(GameObject.Find("LevelComplete"));
	}

	[Fact]
	public void RollerFlattensTarWhileItsWheelTurnsAndLightsEachTarget()
	{
		RollerCollisionDetection roller = MakeOnlyMachine<RollerCollisionDetection>("Roller");
		// The roller reads its wheel from a TruckController on the same object, so the wheel's rpm
		// decides whether the tar is flattened.
		WheelCollider wheel = roller.gameObject.AddComponent<TruckController>().wheelFL = Scenes.Make<WheelCollider>("WheelFL", roller.gameObject);
		roller.targets = Scenes.Make("Roller Targets").transform;
		Collider[] colliders = new Collider[2];
		for (int i = 0; i < 2; i++) {
			GameObject target = Scenes.Make("Target", roller.targets.gameObject);
			Scenes.Make("Pointer", target).SetActive(i == 0);
			// Each target's children are Pointer, Tar, Arrow and collider in that order; the tar's
			// own trigger collider is a child of Tar.
			Scenes.Make<BoxCollider>("road mud1", Scenes.Make("Tar", target));
			Scenes.Make("Arrow", target);
			colliders[i] = Scenes.Make<BoxCollider>("collider", target);
		}
		Engine.Step();
		Transform tar = roller.targets.GetChild(0).GetChild(1);
		roller.SendMessage("OnTriggerStay", tar.GetChild(0).GetComponent<Collider>());
		// With the wheel still, staying on the tar leaves its height at 1.
		Assert.Equal(1f, tar.localScale.y);
		wheel.rpm = 30;
		roller.SendMessage("OnTriggerStay", tar.GetChild(0).GetComponent<Collider>());
		// At 30 rpm one stay lowers the tar's height by 1/300.
		Assert.Equal(1 - 1 / 300f, tar.localScale.y, 5);

		roller.SendMessage("OnTriggerEnter", colliders[0]);
		// Entering a target's collider destroys it, so the Unity object tests false. Its pointer
		// turns off and the next target's pointer turns on.
		Assert.False(colliders[0]);
		Assert.False(roller.targets.GetChild(0).GetChild(0).gameObject.activeInHierarchy);
		Assert.True(roller.targets.GetChild(1).GetChild(0).gameObject.activeInHierarchy);
		roller.SendMessage("OnTriggerEnter", colliders[1]);
		Engine.Run(1.1f);
		Assert.NotNull(GameObject.Find("LevelComplete"));
	}

	[Fact]
	public void PainterShowsEachConeAndMovesOnAtTheThirdPatch()
	{
		PainterCollisionDetection painter = MakeOnlyMachine<PainterCollisionDetection>("Painter");
		painter.targets = Scenes.Make("Paint Targets").transform;
		for (int i = 0; i < 2; i++) {
			GameObject target = Scenes.Make("Target", painter.targets.gameObject);
			Scenes.Make("Pointer", target).SetActive(i == 0);
			for (int patch = 1; patch <= 3; patch++)
				Scenes.Make("Cone", Scenes.Make<BoxCollider>("roadpatch" + patch, target).gameObject).SetActive(false);
		}
		Engine.Step();
		Transform first = painter.targets.GetChild(0), second = painter.targets.GetChild(1);
		Collider patch1 = first.FindChild("roadpatch1").GetComponent<Collider>();
		painter.SendMessage("OnTriggerEnter", patch1);
		// Entering patch 1 leaves its collider testing false and shows its cone, while the
		// target's pointer stays on.
		Assert.False(patch1);
		Assert.True(patch1.transform.GetChild(0).gameObject.activeInHierarchy);
		Assert.True(first.GetChild(0).gameObject.activeInHierarchy);

		// Patch 3 moves the pointer on to the next target, and patch 3 of the last target brings
		// up LevelComplete within 1.1 s.
		painter.SendMessage("OnTriggerEnter", first.FindChild("roadpatch3").GetComponent<Collider>());
		Assert.False(first.GetChild(0).gameObject.activeInHierarchy);
		Assert.True(second.GetChild(0).gameObject.activeInHierarchy);
		painter.SendMessage("OnTriggerEnter", second.FindChild("roadpatch3").GetComponent<Collider>());
		Engine.Run(1.1f);
		Assert.NotNull(GameObject.Find("LevelComplete"));
	}
}

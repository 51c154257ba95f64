using System.Collections.Generic;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the scripts keep static state.
public class GameTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so this list starts empty each time, unlike the
	/// scripts' static fields.
	/// </summary>
	List<GameObject> scene = new List<GameObject>();
	GameObject[] cars;
	Collider lead;
	UISprite alert;
	Passengers load;

	GameObject Make(string name, float z = 0, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(0, 0, z);
		scene.Add(go);
		return go;
	}

	void Send(string message)
	{
		foreach (var go in scene.ToArray())
		{
			go.SendMessage(message);
		}
	}

	/// <summary>
	/// Fifty rounds make one second of game time at the stub's deltaTime of 0.02 s.
	/// </summary>
	void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Send("FixedUpdate");
			Send("Update");
			Send("LateUpdate");
			Send("OnGUI");
		}
	}

	// The train as a track holds it: tagged Train with Passengers, Car1..3 on 13 waypoints 10 apart, Car1 leading.
	void Track(string level, int onBoard = 0, float speed = 0)
	{
		// Loading first empties GameObject.level, so tag lookups see only this test's objects.
		Application.LoadLevel(level);
		var train = Make("Train", 0, "Train");
		load = train.AddComponent<Passengers>();
		load.onBoard = onBoard;
		var alertGo = Make("Alert");
		alert = alertGo.AddComponent<UISprite>();
		alertGo.AddComponent<TweenAlpha>();
		var points = new GameObject[13];
		for (int i = 0; i < 13; i++)
		{
			points[i] = Make("Waypoint", 10 * (i + 1));
		}
		cars = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			cars[i] = Make("Car" + (i + 1), -3 * i, i == 0 ? "turnTrigger" : "Untagged");
			cars[i].transform.parent = train.transform;
			cars[i].AddComponent<NavMeshAgent>();
			var point = cars[i].AddComponent<navmeshScriptPoint>();
			point.targetss = points;
			point.target = points[0].transform;
			point.alertTween = alert;
		}
		lead = cars[0].AddComponent<Collider>();
		cars[0].AddComponent<Rigidbody>().isKinematic = true;
		cars[0].AddComponent<NavAgentHelper>();
		var check = cars[0].AddComponent<detatchCheck>();
		check.car1 = cars[0];
		check.car2 = cars[1];
		check.car3 = cars[2];
		cars[0].GetComponent<NavMeshAgent>().speed = speed;
		Send("Start");
	}

	// A stop with its drop point at z 60, entered by the lead car.
	dropPassengers Stop(string level, int onBoard, float speed = 0)
	{
		Track(level, onBoard, speed);
		var stop = Make("Stop").AddComponent<dropPassengers>();
		stop.prefabToDrop = new GameObject("Box") { tag = "Drop" };
		// The prefab is inactive, so FindGameObjectWithTag("Drop") later can find only a copy,
		// which the stub's Instantiate makes active with the same tag.
		stop.prefabToDrop.SetActive(false);
		stop.dropPoint = Make("DropPoint", 60);
		stop.passengerdropSprite = Make("DropSprite");
		stop.passengerdropLabel = Make("DropLabel").AddComponent<UILabel>();
		stop.gameObject.SendMessage("Start");
		// The trigger is sent directly, without any distance check, so the stop treats the train
		// as arrived at once.
		stop.gameObject.SendMessage("OnTriggerEnter", lead);
		return stop;
	}

	switchCar Switch(params GameObject[] headlights)
	{
		var sw = Make("Switch").AddComponent<switchCar>();
		sw.car1 = Make("TrainModel1");
		sw.car2 = Make("TrainModel2");
		sw.car3 = Make("TrainModel3");
		sw.car2.SetActive(false);
		sw.car3.SetActive(false);
		sw.trainLabel = Make("Label").AddComponent<UILabel>();
		if (headlights.Length == 3)
		{
			sw.headlightGo1 = headlights[0];
			sw.headlightGo2 = headlights[1];
			sw.headlightGo3 = headlights[2];
		}
		return sw;
	}

	[Fact]
	public void SelectTrain_cycles_the_trains_and_shows_only_the_chosen_one()
	{
		Application.LoadLevel("SelectTrain");
		// The index is static and survives earlier tests, so it is reset here. From 1, the presses
		// give 2, 3 and then 1 again.
		switchCar.index = 1;
		var sw = Switch();
		Send("Start");
		foreach (var (index, label) in new[] { (2, "Cargo Train"), (3, "Passenger Train"), (1, "Passenger Train") })
		{
			sw.gameObject.SendMessage("nextTrain");
			Frames(1);
			Assert.Equal(index, switchCar.index);
			Assert.Equal(label, sw.trainLabel.text);
			Assert.Equal(new[] { index == 1, index == 2, index == 3 }, new[] { sw.car1.activeSelf, sw.car2.activeSelf, sw.car3.activeSelf });
		}
	}

	[Theory]
	[InlineData(1, "Track02")]
	[InlineData(2, "TrackCity")]
	[InlineData(3, "Track02")]
	public void startGame_loads_the_chosen_trains_track(int index, string level)
	{
		Application.LoadLevel("SelectTrain");
		switchCar.index = index;
		Switch().gameObject.SendMessage("startGame");
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void Headlight_and_rain_buttons_toggle_them()
	{
		Application.LoadLevel("Track02");
		// With train 2 chosen, only the second headlight should toggle: first on, then off.
		switchCar.index = 2;
		var lights = new[] { Make("Headlight1"), Make("Headlight2"), Make("Headlight3") };
		var sw = Switch(lights);
		var rain = Make("RainButton").AddComponent<toggleRain>();
		rain.Rain = Make("Rain");
		Send("Start");
		foreach (var on in new[] { true, false })
		{
			sw.gameObject.SendMessage("ToggleHeadlights");
			rain.gameObject.SendMessage("Toggle");
			Frames(1);
			Assert.Equal(on, lights[1].activeSelf);
			Assert.Equal(on, rain.Rain.activeSelf);
		}
	}

	[Fact]
	public void Cars_follow_the_waypoints_together_at_the_lead_cars_speed()
	{
		Track("Track02", 0, 10);
		Frames(1);
		// Speed 10 over one frame of 0.02 s moves the lead car 0.2 along z.
		Assert.Equal(0.2f, cars[0].transform.position.z, 3);
		Assert.Equal(new[] { 10f, 10f }, new[] { cars[1].GetComponent<NavMeshAgent>().speed, cars[2].GetComponent<NavMeshAgent>().speed });
		var point = cars[0].GetComponent<navmeshScriptPoint>();
		Frames(20);
		Assert.Equal(1, point.count);
		cars[0].GetComponent<NavMeshAgent>().speed = 50;
		// At speed 50 the lead car covers 1 per frame, so 1000 frames leave ample room for the
		// count to reach 13. One more frame wraps it to 0.
		for (int i = 0; i < 1000 && point.count < 13; i++)
		{
			Frames(1);
		}
		Assert.Equal(13, point.count);
		Frames(1);
		Assert.Equal(0, point.count);
	}

	[Fact]
	public void Alert_fades_in_at_the_alert_speed_and_resets_below_it()
	{
		Track("TrackCity", 0, 20);
		// The stub's fade gains deltaTime, 0.02, per frame, so 26 frames give at most 0.52, and
		// the range allows a frame of delay.
		Frames(26);
		Assert.InRange(alert.alpha, 0.4f, 0.6f);
		Frames(50);
		Assert.Equal(1f, alert.alpha);
		// One below 20, the fade is reset to 0 within two frames.
		cars[0].GetComponent<NavMeshAgent>().speed = 19;
		Frames(2);
		Assert.Equal(0f, alert.alpha);
	}

	[Fact]
	public void Speed_handle_ahead_raises_and_behind_lowers_the_lead_cars_speed()
	{
		Application.LoadLevel("Track02");
		var car = Make("Car1");
		car.AddComponent<NavMeshAgent>().speed = 10;
		var lever = Make("Lever").AddComponent<speedOptimize>();
		lever.Car = car;
		lever.transform.position = new Vector3(10, 0, 0);
		var handle = Make("Handle", 0, "SpeedHandle");
		handle.AddComponent<Collider>();
		// With the handle ahead of the lever, speed goes from 10 to 11. Behind, it drops back to
		// 10. Aside at x 12, it stays. Each case gets one FixedUpdate.
		foreach (var (x, z, speed) in new[] { (10f, 2f, 11f), (10f, -2f, 10f), (12f, 2f, 10f) })
		{
			handle.transform.position = new Vector3(x, 0, z);
			Send("FixedUpdate");
			Assert.Equal(speed, car.GetComponent<NavMeshAgent>().speed);
		}
	}

	[Theory]
	[InlineData("TrackCity", 20, true)]
	[InlineData("TrackCity", 19, false)]
	[InlineData("Track02", 35, true)]
	[InlineData("Track02", 34, false)]
	public void Turn_derails_the_train_from_the_levels_threshold(string level, float speed, bool derails)
	{
		// gameOver is static and the derailing cases set it, so each case starts cleared.
		GameOverGUI.gameOver = false;
		Track(level, 0, speed);
		var turn = Make("Turn").AddComponent<triggerDetatch>();
		turn.gameObject.SendMessage("OnTriggerEnter", lead);
		Frames(1);
		Assert.Equal(derails, GameOverGUI.gameOver);
		foreach (var car in cars)
		{
			var body = car.GetComponent<Rigidbody>();
			// Track gives the trailing cars no Rigidbody, so the check passes for a derailed car
			// only if it has gained a body that is non-kinematic and moving forward.
			Assert.Equal(derails, body != null && !body.isKinematic && body.velocity.z > 0);
			Assert.Equal(!derails, car.GetComponent<navmeshScriptPoint>().enabled);
			Assert.Equal(!derails, car.GetComponent<NavMeshAgent>().enabled);
		}
		var check = cars[0].GetComponent<detatchCheck>();
		Assert.Equal(!derails, check.detatch);
		turn.gameObject.SendMessage("OnTriggerExit", lead);
		Assert.False(check.detatch);
	}

	[Fact]
	public void Follower_closes_on_its_target_and_translate_drifts_forward()
	{
		Application.LoadLevel("Track02");
		var target = Make("Target", 5);
		var follower = Make("Follower");
		var agent = follower.AddComponent<NavMeshAgent>();
		follower.AddComponent<navmeshScript>().target = target.transform;
		var drifter = Make("Drifter").AddComponent<translate>();
		Send("Start");
		Frames(50);
		// With the target only 5 ahead, the follower's agent stays at speed 0, while the drifter
		// moves 5 in one second.
		Assert.Equal(0f, agent.speed);
		Assert.Equal(5f, drifter.transform.position.z, 3);
		target.transform.position = new Vector3(0, 0, 50);
		Frames(50);
		// With the target 50 away, the follower covers 10 in one second.
		Assert.Equal(10f, follower.transform.position.z, 3);
	}

	[Theory]
	[InlineData("Track02", "Passengers dropped: ")]
	[InlineData("TrackCity", "Cargo Boxes delivered: ")]
	public void Stop_drops_the_drawn_number_one_every_1_5_s(string level, string label)
	{
		// 1920 by 1200 is 1.5 times the stub's default of 1280 by 800, which is the scale the GUI
		// matrix is checked for at the end. These statics stay changed for later tests.
		Screen.width = 1920;
		Screen.height = 1200;
		var stop = Stop(level, 3);
		int due = stop.randomNum;
		Assert.InRange(due, 1, 3);
		// The first drop lands between frames 71 and 80, about 1.5 s after arrival, and each
		// further drop comes 75 frames, or 1.5 s, later.
		Frames(70);
		Assert.Equal(0, stop.numDropped);
		Frames(10);
		Assert.Equal(1, stop.numDropped);
		Frames(75 * due);
		Assert.Equal(due, stop.numDropped);
		Assert.Equal(3 - due, load.onBoard);
		Assert.Equal(label + due + " / " + due, stop.passengerdropLabel.text);
		Assert.False(stop.dropToggle);
		Assert.Equal(60f, GameObject.FindGameObjectWithTag("Drop").transform.position.z);
		Assert.Equal(new[] { 1.5f, 1.5f }, new[] { GUI.matrix.m00, GUI.matrix.m11 });
	}

	[Theory]
	[InlineData(3, 6)]
	[InlineData(0, 0)]
	public void No_drop_runs_above_speed_5_or_with_nobody_on_board(int onBoard, float speed)
	{
		var stop = Stop("Track02", onBoard, speed);
		// Having anyone on board turns the drop on even at speed 6, yet nothing is dropped above
		// speed 5.
		Assert.Equal(onBoard > 0, stop.dropToggle);
		Frames(200);
		Assert.Equal(0, stop.numDropped);
		Assert.Equal(onBoard, load.onBoard);
	}

	[Fact]
	public void Drop_count_resets_100_s_after_the_train_leaves_the_stop()
	{
		var stop = Stop("Track02", 3);
		// 80 frames plus 1.5 s per drawn passenger lets every drop finish before the train leaves.
		Frames(80 + 75 * stop.randomNum);
		stop.gameObject.SendMessage("OnTriggerExit", lead);
		int left = load.onBoard;
		// 5000 frames are 100 s of game time.
		Frames(5000);
		Assert.Equal(0, stop.numDropped);
		Assert.False(stop.dropToggle);
		Assert.Equal(left, load.onBoard);
	}
}

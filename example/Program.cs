// The start: does the engine's part on the stand-ins in stubs/ and no more. It builds the scenes in code,
// delivers Start, the frame messages and the triggers, presses the buttons as a player would, and prints
// what the scripts computed. The first argument is the train to choose: 1, 2 or 3.
using System;
using System.Collections.Generic;
using UnityEngine;

// With no argument the first train is chosen; an argument that is not a whole number makes
// int.Parse throw before anything runs.
int chosen = args.Length > 0 ? int.Parse(args[0]) : 1;
var scene = new List<GameObject>();
int frame = 0;

// Every object built here goes through Make, and Send reaches only these. Objects made elsewhere,
// such as the Passenger prefab or copies from Instantiate, get no messages.
GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged")
{
	var go = new GameObject(name) { tag = tag };
	go.transform.position = new Vector3(x, 0, z);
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

// The three train models a switchCar shows, only the first at first, each with a headlight.
GameObject[] Models(switchCar sw)
{
	var models = new[] { Make("TrainModel1"), Make("TrainModel2"), Make("TrainModel3") };
	var lights = new GameObject[3];
	for (int i = 0; i < 3; i++)
	{
		lights[i] = Make("Headlight" + (i + 1));
		// Parenting makes each headlight inactive in hierarchy while its model is hidden, but its
		// own activeSelf, which is printed later, does not change.
		lights[i].transform.parent = models[i].transform;
		models[i].SetActive(i == 0);
	}
	(sw.car1, sw.car2, sw.car3) = (models[0], models[1], models[2]);
	(sw.headlightGo1, sw.headlightGo2, sw.headlightGo3) = (lights[0], lights[1], lights[2]);
	return models;
}

// The stub's LoadLevel empties GameObject.level, so tag lookups and raycasts see only the objects
// built after it.
Application.LoadLevel("SelectTrain");
var select = Make("SelectTrain").AddComponent<switchCar>();
var shown = Models(select);
select.trainLabel = Make("TrainLabel").AddComponent<UILabel>();
Send("Start");
// There are at most four looks and presses. The selection test shows each nextTrain stepping the
// static index 1, 2, 3, 1, so any chosen value from 1 to 3 is reached. Any other value ends the
// loop after the fourth press.
for (int press = 0; press <= 3; press++)
{
	Send("Update");
	Console.WriteLine($"SelectTrain: train {switchCar.index}, \"{select.trainLabel.text}\", shown: {Array.Find(shown, m => m.activeSelf).name}");
	if (switchCar.index == chosen)
	{
		break;
	}
	select.gameObject.SendMessage("nextTrain");
}
// The test and the printed name show startGame loading the chosen train's level: Track02 for 1 and
// 3, TrackCity for 2. The stub's LoadLevel also empties GameObject.level.
select.gameObject.SendMessage("startGame");
Console.WriteLine($"Loading {Application.loadedLevelName}");

// scene is the start's own list, not the level, so it is emptied too; otherwise the selection
// objects would keep receiving messages.
scene.Clear();
var train = Make("Train", 0, 0, "Train");
var load = train.AddComponent<Passengers>();
load.onBoard = 5;
var alertGo = Make("Alert");
var alert = alertGo.AddComponent<UISprite>();
alertGo.AddComponent<TweenAlpha>();
var waypoints = new GameObject[13];
for (int i = 0; i < 13; i++)
{
	// Waypoints lie 20 apart, from z 20 to 260. The stop at z 60 sits on the third and the turn at
	// z 200 on the tenth.
	waypoints[i] = Make("Waypoint" + i, 0, 20 * (i + 1));
}
var cars = new GameObject[3];
for (int i = 0; i < 3; i++)
{
	cars[i] = Make("Car" + (i + 1), 0, -4 * i);
	cars[i].transform.parent = train.transform;
	cars[i].AddComponent<NavMeshAgent>();
	var follow = cars[i].AddComponent<navmeshScriptPoint>();
	follow.targetss = waypoints;
	follow.target = waypoints[0].transform;
	follow.alertTween = alert;
}
var car1 = cars[0];
car1.tag = "turnTrigger";
var collider = car1.AddComponent<Collider>();
// Kinematic, so the stub's AddForce leaves its velocity alone until something clears the flag.
car1.AddComponent<Rigidbody>().isKinematic = true;
var check = car1.AddComponent<detatchCheck>();
(check.car1, check.car2, check.car3) = (cars[0], cars[1], cars[2]);
car1.AddComponent<NavAgentHelper>();
var agent = car1.GetComponent<NavMeshAgent>();
var point = car1.GetComponent<navmeshScriptPoint>();
// The lever stands off the track, aimed at Car1; the player moves its handle ahead of it, behind it, or aside.
Make("Lever", 10).AddComponent<speedOptimize>().Car = car1;
// At rest the handle is at x 12, two off the lever's line at x 10, which is the place where the
// speed test shows the speed left alone.
var handle = Make("Handle", 12, 0, "SpeedHandle");
handle.AddComponent<Collider>();
var stop = Make("Stop", 0, 60).AddComponent<dropPassengers>();
stop.dropPoint = Make("DropPoint", 4, 60);
stop.prefabToDrop = new GameObject("Passenger");
stop.passengerdropSprite = Make("DropSprite");
stop.passengerdropLabel = Make("DropLabel").AddComponent<UILabel>();
var turn = Make("Turn", 0, 200);
turn.AddComponent<triggerDetatch>();
var lightSwitch = Make("Headlights").AddComponent<switchCar>();
Models(lightSwitch);
var rain = Make("RainButton").AddComponent<toggleRain>();
rain.Rain = Make("Rain");
var drifter = Make("Drifter", 20).AddComponent<translate>();
var follower = Make("Follower", 0, -30);
follower.AddComponent<NavMeshAgent>();
follower.AddComponent<navmeshScript>().target = cars[2].transform;
Send("Start");

// A zone's trigger fires when Car1 comes within 5 of it or leaves that reach.
var zones = new Dictionary<GameObject, bool> { { stop.gameObject, false }, { turn, false } };
// Runs one frame of 0.02 s in the engine's message order, then compares Car1's distance to each
// zone with the state stored for it. A trigger fires only on a change, so entering the stop's
// reach past z 55 sends one OnTriggerEnter.
void Frame()
{
	frame++;
	Send("FixedUpdate");
	Send("Update");
	Send("LateUpdate");
	Send("OnGUI");
	// The keys are copied because the loop writes to the dictionary it walks.
	foreach (var zone in new List<GameObject>(zones.Keys))
	{
		bool inside = Vector3.Distance(car1.transform.position, zone.transform.position) < 5;
		if (inside != zones[zone])
		{
			zones[zone] = inside;
			zone.SendMessage(inside ? "OnTriggerEnter" : "OnTriggerExit", collider);
			Console.WriteLine($"{frame * Time.deltaTime,6:F2}s Car1 {(inside ? "enters" : "leaves")} {zone.name}");
		}
	}
}
void Status(string what)
{
	Console.WriteLine($"{frame * Time.deltaTime,6:F2}s {what}: speed {agent.speed}, waypoint {point.count}, alert {alert.alpha:F2}, game over {GameOverGUI.gameOver}, follower z {follower.transform.position.z:F1}, drifter z {drifter.transform.position.z:F1}");
}
// The condition is checked before each frame, so no frame runs if it already holds, and the loop
// never ends if it never does. The handle goes back aside afterwards.
void Handle(float z, Func<bool> until)
{
	handle.transform.position = new Vector3(10, 0, z);
	while (!until())
	{
		Frame();
	}
	handle.transform.position = new Vector3(12, 0, 0);
}

// The agent starts at speed 0, and the speed test shows steps of 1 per FixedUpdate, so this takes
// about ten frames.
Handle(2, () => agent.speed >= 10);
Status("handle up");
while (!zones[stop.gameObject])
{
	Frame();
}
// The no-drop test shows nothing is dropped while the lead car is above speed 5, so the train is
// halted inside the stop's zone first.
Handle(-2, () => agent.speed <= 0);
Status("halted at the stop");
// Runs frames while the stop's drop is on, printing the label and the load each time the dropped
// count changes.
for (int dropped = 0; stop.dropToggle; Frame())
{
	if (stop.numDropped != dropped)
	{
		dropped = stop.numDropped;
		Console.WriteLine($"{frame * Time.deltaTime,6:F2}s \"{stop.passengerdropLabel.text}\", on board {load.onBoard}");
	}
}
rain.gameObject.SendMessage("Toggle");
lightSwitch.gameObject.SendMessage("ToggleHeadlights");
Frame();
// switchCar.index is static, so the train chosen in the selection scene decides which headlight
// this second switch toggled.
var headlight = new[] { lightSwitch.headlightGo1, lightSwitch.headlightGo2, lightSwitch.headlightGo3 }[switchCar.index - 1];
Console.WriteLine($"Rain on: {rain.Rain.activeSelf}, {headlight.name} on: {headlight.activeSelf}");
Handle(2, () => agent.speed >= point.alertSpeed + 5);
Status("handle past the alert speed");
// Runs at most 3000 frames, which is 60 s, with a status line every 50 frames, one second, until
// the turn derails the train.
for (int i = 0; i < 3000 && !GameOverGUI.gameOver; i++)
{
	Frame();
	if (frame % 50 == 0)
	{
		Status("driving");
	}
}
Status("derailed");
// The derailment test expects each car then to have a non-kinematic Rigidbody moving forward and a
// disabled waypoint follower.
foreach (var car in cars)
{
	Console.WriteLine($"{car.name}: kinematic {car.GetComponent<Rigidbody>().isKinematic}, velocity z {car.GetComponent<Rigidbody>().velocity.z:F1}, following {car.GetComponent<navmeshScriptPoint>().enabled}");
}

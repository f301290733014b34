// Plays the first level, "Prototype Scene", on the stand-in engine: builds the scene's objects with the
// names, tags and Inspector values the scripts look up, then does the engine's part at 60 frames a second.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Places a body on the track at z with a Collider, so the pair loop below can pass that Collider
// to OnTriggerEnter.
GameObject Body (string name, float z, string tag) {
	var body = new GameObject (name) { tag = tag };
	body.transform.position = new Vector3 (0, 0, z);
	body.AddComponent<Collider> ();
	return body;
}

var red = Body ("Red", 0, "Player");
var run = red.AddComponent<Run> ();
var jump = red.AddComponent<jump3> ();
// jump3 is given the Run and the Animator as the Inspector would give them.
jump.MainRun = run;
jump.anim = red.AddComponent<Animator> ();
red.AddComponent<Rigidbody> ();
// The other three runners carry only CheckFail, under the same names the tests' Runner helper
// uses.
foreach (var runner in new[] { "Yellow", "green", "blue" }) new GameObject (runner).AddComponent<CheckFail> ();

var monster = Body ("Monster", -40, "Monster");
var beast = monster.AddComponent<Monster> ();
monster.AddComponent<Animator> ();
beast.levelName = "Prototype Scene";
beast.Throwobject = new GameObject ("Throw");
beast.Throwobject.AddComponent<ThrowObstacle> ();
beast.Throwobject.SetActive (false);
// Engine.Set reaches the field whether or not it is public.
Engine.Set (beast, "losePanel", new GameObject ("LosePanel"));
new GameObject ("ShootPoint");

var mainCam = new GameObject ("Main Camera").AddComponent<Camera> ();
// Starts disabled; changeToMainCam, sent at frame 60, turns it on, as the line printed at frame 60
// shows.
mainCam.enabled = false;
mainCam.gameObject.AddComponent<followCamera> ();
var intro = new GameObject ("Intro Camera");
intro.AddComponent<Camera> ();
var focus = intro.AddComponent<autoFocusCam> ();
var prompt = new GameObject ("Prompt").AddComponent<Text> ();
Engine.Set (focus, "focusPoint", red.transform);
Engine.Set (focus, "mainCam", mainCam);
Engine.Set (focus, "prePlayText", prompt);
new GameObject ("Ready").AddComponent<Animator> ();
new GameObject ("Run").AddComponent<Animator> ();

var timerText = new GameObject ("TimerText").AddComponent<Text> ();
new GameObject ("Timer").AddComponent<Timer> ().TimerText = timerText;
var goal = Body ("Goal", 100, "Untagged");
var stop = goal.AddComponent<TimerStop> ();
Engine.Set (stop, "timeText", new GameObject ("GoalText").AddComponent<Text> ());
// scorePanel already holds three slots, and indices 0 to 2 are filled here.
for (int i = 0; i < 3; i++) stop.scorePanel[i] = new GameObject ("ScorePanel" + i);
stop.Level = "Level2";

var rock = Body ("Rock", 30, "Obstacle");
rock.AddComponent<StaticObstacle> ();
var log = Body ("Log", 70, "Obstacle");
// Stays kinematic until the player enters its trigger; the tests show that this clears the flag
// and lets MoveObstacle slide the log.
log.AddComponent<Rigidbody> ().isKinematic = true;
var mover = log.AddComponent<MoveObstacle> ();
mover.moveSpeed = 5;
var caution = new GameObject ("Caution").AddComponent<Image> ();
Engine.Set (mover, "cautionImage", caution);
Engine.Set (log.AddComponent<autoShow> (), "cautionImage", caution);
var ground = new GameObject ("Ground") { tag = "ground" };
var level = new GameObject ("SceneController").AddComponent<SceneController> ();
level.BGM = "stage3";
level.SFX = "throwing";

var bodies = new[] { red, monster, rock, log, goal };
var met = new HashSet<string> ();
// Red starts on the ground so the G press at frame 120 can jump; without ground contact the tests
// show no Jump trigger.
red.SendMessage ("OnCollisionEnter", new Collision (ground));
// The loop has no frame limit and ends only when some script asks for a scene.
for (int frame = 1; Engine.scene == null; frame++) {
	// At 60 frames a second, frame 60 is one second in and frame 120 is two.
	if (frame == 60) intro.SendMessage ("changeToMainCam");
	if (frame == 120) Engine.Press (KeyCode.G);
	Engine.Step ();
	// Two bodies that meet along the track: within 5 their triggers fire, within 1 they collide.
	foreach (var a in bodies) foreach (var b in bodies) {
		// Find sees only active objects still in the world, so bodies that were destroyed or
		// switched off drop out of the check.
		if (a == b || GameObject.Find (a.name) == null || GameObject.Find (b.name) == null) continue;
		float gap = Math.Abs (a.transform.position.z - b.transform.position.z);
		// met records each ordered pair and each kind of contact once, so a meeting fires once in
		// each direction: when Red comes within 5 of Rock at 30, both "Red enters Rock" and "Rock
		// enters Red" are sent.
		if (gap < 5 && met.Add (a.name + " enters " + b.name)) a.SendMessage ("OnTriggerEnter", b.GetComponent<Collider> ());
		if (gap < 1 && met.Add (a.name + " hits " + b.name)) {
			Console.WriteLine (a.name + " hits " + b.name);
			a.SendMessage ("OnCollisionEnter", new Collision (b));
		}
	}
	if (frame == 60) Console.WriteLine ("main camera on: " + mainCam.enabled + ", prompt: " + prompt.text);
	if (frame == 120) Console.WriteLine ("G: Red's triggers " + string.Join (",", jump.anim.triggers) + ", velocity " + red.GetComponent<Rigidbody> ().velocity);
	// frame % 60 prints one status line per simulated second.
	if (frame % 60 == 0) Console.WriteLine ($"timer {timerText.text}  Red z {red.transform.position.z:f1} speed {run.speed}  monster z {monster.transform.position.z:f1}");
}
Console.WriteLine ("scene asked for: " + Engine.scene);

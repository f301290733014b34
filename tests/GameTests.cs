using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each thing the game does, then its rules; one class, so they run one at a time.
public class GameTests {
	/// <summary>
	/// xUnit makes a new instance for every test, so this Reset runs before each one.
	/// </summary>
	public GameTests () {
		Engine.Reset ();
	}

	/// <summary>
	/// Each call makes a fresh object with a single component; the tag stays "Untagged" unless one
	/// is given.
	/// </summary>
	static T Add<T> (string name, string tag = "Untagged") where T : Component, new() {
		return new GameObject (name) { tag = tag }.AddComponent<T> ();
	}

	static void Hit (Component target, GameObject other) {
		target.gameObject.SendMessage ("OnCollisionEnter", new Collision (other));
	}

	static void Enter (Component target, GameObject other) {
		// A new Collider is added to the other object on every call, and that Collider is what
		// OnTriggerEnter receives.
		target.gameObject.SendMessage ("OnTriggerEnter", other.AddComponent<Collider> ());
	}

	/// <summary>
	/// The other three runners are created first, so Red's Run exists alongside the CheckFail
	/// objects the tests later hit by name.
	/// </summary>
	static Run Runner () {
		foreach (var name in new[] { "Yellow", "green", "blue" }) Add<CheckFail> (name);
		return Add<Run> ("Red", "Player");
	}

	/// <summary>
	/// The single Step lets Start run, so callers can check the state Start leaves: the lose panel
	/// off and Shootpoint set to the object at (0, 1, 2).
	/// </summary>
	static Monster Beast (GameObject losePanel) {
		var monster = Add<Monster> ("Monster", "Monster");
		monster.gameObject.AddComponent<Animator> ();
		Engine.Set (monster, "losePanel", losePanel);
		monster.levelName = "Prototype Scene";
		new GameObject ("ShootPoint").transform.position = new Vector3 (0, 1, 2);
		Engine.Step ();
		return monster;
	}

	/// <summary>
	/// scorePanel already has three slots; the Step runs Start, after which all three panels are
	/// inactive.
	/// </summary>
	static TimerStop Goal () {
		var goal = Add<TimerStop> ("Goal");
		Engine.Set (goal, "timeText", Add<Text> ("GoalText"));
		for (int i = 0; i < 3; i++) goal.scorePanel[i] = new GameObject ("Panel" + i);
		goal.Level = "Level2";
		Engine.Step ();
		return goal;
	}

	static GameObject Tagged (string tag) {
		return new GameObject (tag) { tag = tag };
	}

	[Fact]
	public void PlayButtonAsksForPreLoadLevel () {
		// SendMessage stands in for the UI button's click.
		Add<MainMenuController> ("Menu").gameObject.SendMessage ("playButton");
		Assert.Equal ("PreLoadLevel", Engine.scene);
	}

	[Fact]
	public void MenuMusicLoopsStage3 () {
		Add<MusicMenu> ("Menu");
		Engine.Step ();
		Assert.Equal ("stage3", AudioPlay.sfx.clip.name);
		Assert.True (AudioPlay.sfx.isPlaying && AudioPlay.sfx.loop);
	}

	[Fact]
	public void StoryKeysShowSlidesThenLoadLevel () {
		var image = Add<Image> ("Slide");
		Engine.Set (Add<StoryController> ("Story"), "storyImage", image);
		Engine.Step ();
		Assert.Null (image.sprite);
		foreach (var slide in new[] { "0_1", "0_2", "0_3" }) {
			Engine.Press (KeyCode.G);
			// Two frames pass after each G before the sprite is checked; each press advances to
			// the next slide.
			Engine.Step (2);
			Assert.Equal (slide, image.sprite.name);
		}
		Assert.Null (Engine.scene);
		Engine.Press (KeyCode.Escape);
		Engine.Step ();
		Assert.Equal ("Prototype Scene", Engine.scene);
	}

	[Fact]
	public void LevelPlaysBgmAndSfx () {
		var level = Add<SceneController> ("Level");
		level.BGM = "stage3";
		level.SFX = "throwing";
		Engine.Step ();
		var bgm = GameObject.Find ("stage3").GetComponent<AudioSource> ();
		Assert.True (bgm.isPlaying && bgm.loop);
		Assert.Equal ("throwing", AudioPlay.sfx.clip.name);
		Assert.True (AudioPlay.sfx.isPlaying && AudioPlay.sfx.loop);
	}

	[Fact]
	public void RestartButtonsLoadTheirLevelAndUnpause () {
		var level = Add<SceneController> ("Level");
		// Buttons 1 to 3 map to a scene and set timeScale back to 1; button 4 loads nothing and
		// leaves timeScale at 0.
		foreach (var (n, scene) in new[] { (1, "Prototype Scene"), (2, "Level2"), (3, "Level3"), (4, null) }) {
			Engine.scene = null;
			Time.timeScale = 0;
			level.ResetLevel (n);
			Assert.Equal (scene, Engine.scene);
			Assert.Equal (scene == null ? 0 : 1, Time.timeScale);
		}
	}

	[Fact]
	public void IntroCameraFacesFocusThenHandsOver () {
		var ready = Add<Animator> ("Ready");
		var runText = Add<Animator> ("Run");
		var mainCam = Add<Camera> ("Main Camera");
		mainCam.enabled = false;
		var prompt = Add<Text> ("Prompt");
		var focus = new GameObject ("Focus").transform;
		// Seen from the camera at the origin, (2, 2, 1) has length 3, so the forward vector after
		// LookAt should be (2/3, 2/3, 1/3).
		focus.position = new Vector3 (2, 2, 1);
		var intro = Add<autoFocusCam> ("Intro Camera");
		intro.gameObject.AddComponent<Camera> ();
		Engine.Set (intro, "focusPoint", focus);
		Engine.Set (intro, "mainCam", mainCam);
		Engine.Set (intro, "prePlayText", prompt);
		Engine.Step ();
		var forward = intro.transform.rotation * new Vector3 (0, 0, 1);
		Assert.Equal (2 / 3f, forward.x, 3);
		Assert.Equal (2 / 3f, forward.y, 3);
		Assert.Equal (1 / 3f, forward.z, 3);

		intro.gameObject.SendMessage ("changeToMainCam");
		Assert.True (mainCam.enabled);
		Assert.False (intro.GetComponent<Camera> ().enabled);
		Assert.Equal ("RUN!!!!!!!!!!", prompt.text);
		Assert.Equal (new[] { "out" }, ready.triggers);
		Assert.Equal (new[] { "run" }, runText.triggers);
		// After the handover the prompt is still on at 88 frames and off at 91, which is about 1.5
		// s at 60 fps.
		Engine.Step (88);
		Assert.True (prompt.enabled);
		Engine.Step (3);
		Assert.False (prompt.enabled);
	}

	[Fact]
	public void RunnerRunsAndSlowsOnObstacles () {
		var run = Runner ();
		Engine.Step (2);
		float z = run.transform.position.z;
		Engine.Step (6);
		// Six frames of 1/60 s at speed 10 give 6 / 60 * 10 = 1 unit of z.
		Assert.Equal (z + 1, run.transform.position.z, 3);
		Assert.Equal (10, run.speed);

		var rock = Tagged ("Obstacle");
		foreach (var runner in new[] { "Red", "Yellow", "green", "blue" }) {
			Hit (GameObject.Find (runner).transform, rock);
			// After an obstacle hit on any runner, the speed is 5 ten frames later and back at 10
			// five frames after that; CheckFail's 0.2 s wait is 12 frames.
			Engine.Step (10);
			Assert.Equal (5, run.speed);
			Engine.Step (5);
			Assert.Equal (10, run.speed);
		}
	}

	[Fact]
	public void JumpsOnlyOnGroundAndHurtsOnObstacle () {
		var run = Runner ();
		var jump = run.gameObject.AddComponent<jump3> ();
		var body = run.gameObject.AddComponent<Rigidbody> ();
		jump.anim = run.gameObject.AddComponent<Animator> ();
		jump.MainRun = run;
		jump.jumpForce = 300;
		var ground = Tagged ("ground");
		Engine.Press (KeyCode.G);
		// G pressed before any ground contact must not jump.
		Engine.Step ();
		Assert.Empty (jump.anim.triggers);

		Hit (jump, ground);
		Engine.Press (KeyCode.G);
		Engine.Step ();
		Assert.Equal (new[] { "Jump" }, jump.anim.triggers);
		Assert.Equal ("Boing-sound", AudioPlay.sfx.clip.name);
		Assert.True (AudioPlay.sfx.isPlaying);
		// All of jumpForce 300 ends up in velocity.y, because the stub's AddForce adds the force
		// as a single impulse.
		Assert.Equal (300, body.velocity.y);

		// Leaving the ground ends the grounded state, so the next G adds no second Jump trigger.
		jump.gameObject.SendMessage ("OnCollisionExit", new Collision (ground));
		Engine.Press (KeyCode.G);
		Engine.Step ();
		Assert.Single (jump.anim.triggers);

		Hit (jump, Tagged ("Obstacle"));
		Assert.Equal ("Hurt", jump.anim.triggers[1]);
		Assert.Equal (5, run.speed);
	}

	[Fact]
	public void CameraKeepsItsDistanceToRed () {
		var run = Runner ();
		var cam = Add<followCamera> ("Main Camera");
		cam.transform.position = new Vector3 (0, 0, -5);
		Engine.Step (60);
		// After 60 frames the camera still trails Red by the 5 units it started with.
		Assert.Equal (run.transform.position.z - 5, cam.transform.position.z, 3);
	}

	[Fact]
	public void MonsterChasesAndCatchesThePlayer () {
		var panel = new GameObject ("LosePanel");
		var monster = Beast (panel);
		Assert.False (panel.activeSelf);
		Assert.Equal (GameObject.Find ("ShootPoint").transform, monster.Shootpoint);
		float z = monster.transform.position.z;
		Engine.Step (60);
		// Sixty frames are one second, so a gain of 12.8 in z means a speed of 12.8 per second.
		Assert.Equal (z + 12.8f, monster.transform.position.z, 2);
		Enter (monster, new GameObject ("SpeedController"));
		// SpeedController raises the speed to 13, and SpeedDecrese sets it back to 12.8.
		Assert.Equal (13, monster.moveSpeed);
		Enter (monster, new GameObject ("SpeedDecrese"));
		Assert.Equal (12.8f, monster.moveSpeed);

		// Set by hand because Timer.gamestate is static and keeps whatever an earlier test left.
		Timer.gamestate = Timer.GameStates.OnPlay;
		Hit (monster, Tagged ("Player"));
		Assert.True (panel.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (Timer.GameStates.OnPause, Timer.gamestate);
		Assert.Equal ("Prototype Scene", Engine.scene);
	}

	[Fact]
	public void DeathBoxLosesWithoutLoading () {
		var panel = new GameObject ("LosePanel");
		var monster = Beast (panel);
		Timer.gamestate = Timer.GameStates.OnPlay;
		Enter (monster, Tagged ("DeathBox"));
		Assert.True (panel.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (Timer.GameStates.OnPause, Timer.gamestate);
		// Same lose state as being caught by the player, but unlike that case no scene is
		// requested.
		Assert.Null (Engine.scene);
	}

	[Fact]
	public void MonsterThrowsAndTheThrowHitsOnlyThePlayer () {
		var monster = Beast (new GameObject ("LosePanel"));
		monster.Throwobject = Add<ThrowObstacle> ("Throw").gameObject;
		Enter (monster, Tagged ("MonsterWeapon"));
		Assert.Equal ("throwing", AudioPlay.sfx.clip.name);
		Assert.True (AudioPlay.sfx.isPlaying);
		Assert.Equal (new[] { "Attack" }, monster.anim.triggers);
		Assert.Null (GameObject.Find ("MonsterWeapon"));
		var copy = GameObject.Find ("Throw(Clone)").GetComponent<ThrowObstacle> ();
		// The clone starts at ShootPoint's position, and z goes from 2 to 32 in 60 frames, i.e. 30
		// units per second.
		Assert.Equal (new Vector3 (0, 1, 2), copy.transform.position);
		Engine.Step (60);
		Assert.Equal (32, copy.transform.position.z, 2);

		Hit (copy, new GameObject ("Rock"));
		// A hit by an object without the Player tag leaves the thrown copy in place.
		Assert.NotNull (GameObject.Find ("Throw(Clone)"));
		Hit (copy, Tagged ("Player"));
		Assert.Equal ("Punch Sound Effect", AudioPlay.sfx.clip.name);
		Assert.Null (GameObject.Find ("Throw(Clone)"));
	}

	[Fact]
	public void MovingObstacleWaitsForThePlayerThenSlides () {
		var caution = Add<Image> ("Caution");
		var body = Add<Rigidbody> ("Log", "Obstacle");
		body.isKinematic = true;
		var mover = body.gameObject.AddComponent<MoveObstacle> ();
		mover.moveSpeed = 6;
		Engine.Set (mover, "cautionImage", caution);
		Engine.Set (body.gameObject.AddComponent<autoShow> (), "cautionImage", caution);
		Engine.Step (30);
		Assert.False (caution.enabled);
		// Until the player arrives, the log stays at z 0 and the caution image stays hidden.
		Assert.Equal (0, body.transform.position.z);

		Enter (mover, Tagged ("Player"));
		Assert.False (body.isKinematic);
		Assert.True (caution.enabled);
		Engine.Step (60);
		// At moveSpeed 6, sixty frames move the log 6 units toward negative z.
		Assert.Equal (-6, body.transform.position.z, 2);
		body.gameObject.SendMessage ("autoDisappear");
		Assert.False (caution.enabled);
		Hit (mover, Tagged ("Monster"));
		Assert.Null (GameObject.Find ("Log"));
	}

	[Fact]
	public void StaticObstacleBreaksOnlyOnMonsterOrPlayer () {
		foreach (var tag in new[] { "Monster", "Player" }) {
			var rock = Add<StaticObstacle> ("Rock");
			// An untagged object does not break the rock; only the Monster or Player tag does.
			Hit (rock, new GameObject ("Bird"));
			Assert.NotNull (GameObject.Find ("Rock"));
			Hit (rock, Tagged (tag));
			Assert.Null (GameObject.Find ("Rock"));
		}
	}

	[Fact]
	public void TimerCountsPausesAndFinishesAtTheGoal () {
		var goal = Goal ();
		var text = Add<Text> ("TimerText");
		Add<Timer> ("Timer").TimerText = text;
		Engine.Step ();
		// Timer text is minutes:seconds with two decimals, so a single 75.5 s frame reads 1:15.50.
		Engine.Step (1, 75.5f);
		Assert.Equal ("1:15.50", text.text);

		Engine.Press (KeyCode.Escape);
		Engine.Step ();
		string paused = text.text;
		// While paused, timeScale is 0 and ten more frames leave the text unchanged; a second
		// Escape resumes counting.
		Engine.Step (10);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (paused, text.text);
		Engine.Press (KeyCode.Escape);
		Engine.Step (3);
		Assert.NotEqual (paused, text.text);

		Enter (goal, Tagged ("Player"));
		Engine.Step ();
		string finished = text.text;
		// After the goal the state is OnFinish, the text is cyan and further frames do not change
		// it.
		Engine.Step (10);
		Assert.Equal (Timer.GameStates.OnFinish, Timer.gamestate);
		Assert.Equal (Color.cyan, text.color);
		Assert.Equal (finished, text.text);

		Engine.Reset ();
		Add<Timer> ("Timer").TimerText = text;
		Engine.Step ();
		Engine.Step (1, 2);
		// The seconds are not zero-padded: 2 s reads 0:2.00.
		Assert.Equal ("0:2.00", text.text);
	}

	[Fact]
	public void GoalShowsScorePanelThenLoadsLevel () {
		var goal = Goal ();
		Assert.All (goal.scorePanel, panel => Assert.False (panel.activeSelf));
		Engine.Step (1, 75.5f);
		Assert.Equal ("15", GameObject.Find ("GoalText").GetComponent<Text> ().text);
		// finisshed is static, so it is cleared here before arrival sets it.
		Timer.finisshed = false;
		Enter (goal, Tagged ("Player"));
		Assert.True (goal.scorePanel[2].activeSelf);
		Assert.True (Timer.finisshed);
		Engine.Step (59);
		Assert.Null (Engine.scene);
		// The next level is requested between 59 and 61 frames after arrival, about one second.
		Engine.Step (2);
		Assert.Equal ("Level2", Engine.scene);
	}

	[Fact]
	public void EveryArrivalTimeGetsItsPanelAndOnlyThePlayerArrives () {
		// The cases bracket the panel limits: 49.5 s gives panel 0, 50.5 s and 54.5 s give panel
		// 1, and 55.5 s gives panel 2.
		foreach (var (seconds, panel) in new[] { (49.5f, 0), (50.5f, 1), (54.5f, 1), (55.5f, 2) }) {
			Engine.Reset ();
			var goal = Goal ();
			Engine.Step (1, seconds);
			Enter (goal, Tagged ("Monster"));
			// A Monster reaching the goal turns on no panel.
			Assert.Equal (-1, Array.FindIndex (goal.scorePanel, p => p.activeSelf));
			Enter (goal, Tagged ("Player"));
			Assert.Equal (panel, Array.FindIndex (goal.scorePanel, p => p.activeSelf));
		}
	}

	[Fact]
	public void TestGetPrintsTheMonstersCurrentSpeed () {
		var monster = Beast (new GameObject ("LosePanel"));
		Add<TestGet> ("TestGet");
		var output = new StringWriter ();
		Console.SetOut (output);
		Engine.Step ();
		Enter (monster, new GameObject ("SpeedController"));
		Engine.Step ();
		// print writes through Console.WriteLine, so redirecting Console.Out captures 12.8 before
		// SpeedController and 13 after it.
		Assert.Equal ("12.8\n13\n", output.ToString ());
	}
}

// The example: builds the scene the editor would hold, runs frames and delivers typed commands as the engine would.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds every wired object in a public field for Do, Status and the tests; the constructor only
/// builds and links the scene, and no script runs until Engine.Frame is called.
/// </summary>
public class Program {
	public UIManager ui;
	public GamePlayManager manager;
	public CheckEnemiesStatus enemies;
	public Text objective;
	public Button ok;
	public EnemyDetect guarded;
	public DestroyEnemiesCol escape;
	public CiviliansScript civilian;
	public EnemyAI enemy;
	public FadeInOut fade;
	public TweenColor tween;
	public GunHanddle gun;
	public GameControls controls;

	public Program () {
		ui = New<UIManager>();
		ui.LevelSuccessPanel = Hidden();
		ui.LevelFailPanel = Hidden();

		manager = New<GamePlayManager>();
		// Ten hidden levels, each with one hidden child that the cut-scene test reads as child 0;
		// level n uses index n - 1, so level 8 gets Levels[7] and its text.
		manager.Levels = new GameObject[10];
		manager.ObjectiveTexts = new string[10];
		for (int i = 0; i < manager.Levels.Length; i++) {
			manager.Levels[i] = Hidden();
			Hidden().transform.parent = manager.Levels[i].transform;
			manager.ObjectiveTexts[i] = "Level " + (i + 1) + ": take out every target.";
		}
		var panel = Hidden();
		// Objective text and OK button share one panel that starts inactive and is read through
		// ok's parent; the AudioSource is the typing sound, and the ok command is ignored until
		// the button is interactable and active in the hierarchy.
		manager.Objective = objective = Child<Text>(panel);
		objective.gameObject.AddComponent<AudioSource>();
		ok = Child<Button>(panel);
		ok.interactable = false;
		manager.OkBtn = ok.gameObject;
		manager.timerText = New<Text>();
		manager.Sound = new GameObject();
		enemies = New<CheckEnemiesStatus>();
		enemies.RemainingEnemiesText = enemies.gameObject.AddComponent<Text>();

		guarded = New<EnemyDetect>();
		escape = New<DestroyEnemiesCol>();

		var body = new GameObject();
		body.AddComponent<Rigidbody>();
		body.AddComponent<Collider>();
		body.AddComponent<Animator>();
		// From the origin it walks towards (0, 0, 5) at one unit per scaled second.
		body.AddComponent<SWS.splineMove>().waypoints = new[] { new Vector3(0, 0, 5), new Vector3(5, 0, 5) };
		// Two bones, each with a Rigidbody and Collider; GetComponentsInChildren lists the body's
		// own components first, so index 0 is the body and 1 and 2 are the bones.
		for (int i = 0; i < 2; i++) Child<Rigidbody>(body).gameObject.AddComponent<Collider>();
		civilian = body.AddComponent<CiviliansScript>();

		gun = New<GunHanddle>();
		gun.gameObject.AddComponent<FPSController>();
		gun.transform.position = new Vector3(0, 1, 0);
		enemy = New<EnemyAI>();
		enemy.gameObject.AddComponent<Animator>();
		// Thirty units along z from the gun at the same height, so facing the gun gives forward
		// (0, 0, -1); from the spawn at (0, 2, 29) the aim is (0, -1, -29) normalized.
		enemy.transform.position = new Vector3(0, 1, 30);
		enemy.Target = gun.gameObject;
		enemy.BulletPos = new GameObject().transform;
		enemy.BulletPos.position = new Vector3(0, 2, 29);
		// Clones keep the prefab's inactive state and their own DestroyBullet; while inactive, the
		// prefab itself is missed by FindObjectOfType and by the bullet count in Status.
		enemy.BulletPrefab = Hidden();
		enemy.BulletPrefab.AddComponent<DestroyBullet>();

		fade = New<FadeInOut>();
		fade.FadeInOutObj = new GameObject();
		tween = fade.FadeInOutObj.AddComponent<TweenColor>();
		fade.ObjsToDisable = new[] { new GameObject() };
		fade.ObjsToEnable = new[] { Hidden() };

		controls = New<GameControls>();
		controls.gunHandle = gun;
		controls.ZoomSlider = Hidden().AddComponent<Slider>();
	}

	/// <summary>
	/// The object stays in Engine.Scene but gets no Awake, Start, Update or coroutine steps while
	/// it or a parent is inactive.
	/// </summary>
	static GameObject Hidden () {
		var g = new GameObject();
		g.SetActive(false);
		return g;
	}

	static T Child<T> (GameObject parent) where T : Component, new() {
		var g = new GameObject();
		g.transform.parent = parent.transform;
		return g.AddComponent<T>();
	}

	static T New<T> () where T : Component, new() => new GameObject().AddComponent<T>();
	static GameObject Tagged (string tag) => new GameObject { tag = tag };
	/// <summary>
	/// Invariant culture parses "2.7" the same in any locale; empty or malformed text throws.
	/// </summary>
	static float Number (string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>
	/// Only the first word after the verb is used; an unknown verb returns a message without
	/// stepping frames or calling anything.
	/// </summary>
	public string Do (string command) {
		string[] words = command.Split(' ');
		string verb = words[0], arg = words.Length > 1 ? words[1] : "";
		// Rounded to whole frames, so 0.1 s is 6 frames of 1/60 s.
		if (verb == "wait") Engine.Run(Number(arg));
		else if (verb == "ok") { if (ok.interactable && ok.gameObject.activeInHierarchy) manager.OkBtnClicked(); }
		else if (verb == "kill") enemies.EnemiesDoneStatus();
		else if (verb == "enter" || verb == "escape")
			(verb == "enter" ? guarded.gameObject : escape.gameObject).SendMessage("OnTriggerEnter", Tagged(arg).AddComponent<Collider>());
		else if (verb == "hit") civilian.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Tagged(arg) });
		else if (verb == "fire") enemy.gameObject.SendMessage("ShootTarget");
		else if (verb == "zoom") {
			controls.ZoomSlider.value = Number(arg);
			controls.OnChangingValues();
		}
		else if (verb == "aim") controls.SwitchAim();
		else if (verb == "shoot") controls.ShootBullet();
		else if (verb == "reload") controls.ReloadGun();
		else if (verb == "breath") controls.HoldBreathDown();
		else if (verb == "release") controls.HoldBreathUp();
		else return "unknown command: " + command;
		return Status();
	}

	/// <summary>
	/// Tests match fragments that span neighbouring pairs, such as enemies then success, and the
	/// fade pair at the end, so the order of the pairs matters.
	/// </summary>
	public string Status () {
		return $"objective=\"{objective.text}\" ok={ok.interactable} timer={manager.timerText.text}"
			+ $" enemies={enemies.RemainingEnemiesText.text} success={ui.LevelSuccessPanel.activeSelf}"
			+ $" fail={ui.LevelFailPanel.activeSelf} timeScale={Time.timeScale} rounds={gun.rounds} aimed={gun.aiming}"
			+ $" zoom={gun.zoomLevel} breath={gun.GetComponent<FPSController>().breath} slider={controls.ZoomSlider.gameObject.activeSelf}"
			+ $" bullets={Engine.Scene.Count(g => g.activeSelf && g.GetComponent<DestroyBullet>())}"
			+ $" bonesLoose={!civilian.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic}"
			+ $" civilian={civilian.transform.position} fade={tween.factor:F2} fadeSwapped={fade.ObjsToEnable[0].activeSelf}";
	}

	/// <summary>
	/// The optional level and sound go into PlayerPrefs before the scene is built and its first
	/// frame runs.
	/// </summary>
	static void Main (string[] args) {
		if (args.Length > 0) PlayerPrefs.SetInt("LevelSelected", int.Parse(args[0]));
		if (args.Length > 1) PlayerPrefs.SetInt("Sound", int.Parse(args[1]));
		var game = new Program();
		Engine.Frame();
		Console.WriteLine(game.Status());
		for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(game.Do(line));
	}
}

// The example: does the engine's part for the scripts in src/. It builds the scene the editor would hold,
// runs its frames and turns typed commands into the events the engine would deliver.
using System;
using UnityEngine;
using UnityEngine.UI;

public class Program {
	public UIManager ui;
	public GamePlayManager manager;
	public CheckEnemiesStatus enemies;
	public Text objective;
	public Button ok;

	public Program () {
		ui = new GameObject("UIManager").AddComponent<UIManager>();
		ui.LevelSuccessPanel = Hidden("LevelSuccessPanel");
		ui.LevelFailPanel = Hidden("LevelFailPanel");

		manager = new GameObject("GamePlayManager").AddComponent<GamePlayManager>();
		manager.Levels = new GameObject[10];
		manager.ObjectiveTexts = new string[10];
		for (int i = 0; i < 10; i++) {
			manager.Levels[i] = Hidden("Level" + (i + 1));
			Hidden("CutScene").transform.parent = manager.Levels[i].transform;
			manager.ObjectiveTexts[i] = "Level " + (i + 1) + ": take out every target.";
		}
		var panel = Hidden("ObjectivePanel");
		objective = Child<Text>("Objective", panel);
		objective.gameObject.AddComponent<AudioSource>();
		ok = Child<Button>("OkBtn", panel);
		ok.interactable = false;
		manager.Objective = objective;
		manager.OkBtn = ok.gameObject;
		manager.timerText = new GameObject("Timer").AddComponent<Text>();
		manager.Sound = new GameObject("Sound");

		enemies = new GameObject("CheckEnemiesStatus").AddComponent<CheckEnemiesStatus>();
		enemies.RemainingEnemiesText = new GameObject("RemainingEnemies").AddComponent<Text>();
	}

	static GameObject Hidden (string name) {
		var g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	static T Child<T> (string name, GameObject parent) where T : Component, new() {
		var g = new GameObject(name);
		g.transform.parent = parent.transform;
		return g.AddComponent<T>();
	}

	public string Do (string command) {
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length > 0 ? words[0] : "") {
		case "wait":
			Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "ok":
			if (ok.interactable && ok.gameObject.activeInHierarchy) manager.OkBtnClicked();
			break;
		case "kill":
			enemies.EnemiesDoneStatus();
			break;
		default:
			return "unknown command: " + command;
		}
		return Status();
	}

	public string Status () {
		return "objective=\"" + objective.text + "\" ok=" + ok.interactable + " timer=" + manager.timerText.text
			+ " enemies=" + enemies.RemainingEnemiesText.text + " success=" + ui.LevelSuccessPanel.activeSelf
			+ " fail=" + ui.LevelFailPanel.activeSelf + " timeScale=" + Time.timeScale;
	}

	static void Main (string[] args) {
		if (args.Length > 0) PlayerPrefs.SetInt("LevelSelected", int.Parse(args[0]));
		if (args.Length > 1) PlayerPrefs.SetInt("Sound", int.Parse(args[1]));
		var game = new Program();
		Engine.Frame();
		Console.WriteLine(game.Status());
		for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(game.Do(line));
	}
}

/*
 * Drives the game through Program's text commands and checks its status line and scene objects.
 * Play clears Engine's scene and coroutines, stores the level and sound choice in PlayerPrefs,
 * builds a new Program and runs one frame. Playing also waits out the objective typing and then
 * presses OK. Clear leaves Time and PlayerPrefs untouched, so Play sets both prefs every time.
 */
using UnityEngine;
using Xunit;

public class GameTests {
	static Program Play (int level, int sound = 0) {
		// Clearing first keeps objects from earlier tests out of Scene, which FindObjectOfType and
		// the bullet count both search.
		Engine.Clear();
		PlayerPrefs.SetInt("LevelSelected", level);
		PlayerPrefs.SetInt("Sound", sound);
		var game = new Program();
		Engine.Frame();
		return game;
	}

	static Program Playing () {
		var game = Play(6);
		Run(game, "wait 3", "ok");
		return game;
	}

	/// <summary>
	/// Only the status from the last command is returned.
	/// </summary>
	static string Run (Program game, params string[] commands) {
		string status = "";
		foreach (string command in commands) status = game.Do(command);
		return status;
	}

	[Fact]
	public void LevelStartTypesTheObjectiveAndOkTurnsOnAtItsLastCharacter () {
		var game = Play(8);
		var typing = game.objective.GetComponent<AudioSource>();
		// Level 8 shows Levels[7]; with sound pref 0 the Sound object is on, and the last line
		// checks that pref 1 leaves it off.
		Assert.True(game.manager.Levels[7].activeSelf && game.manager.Sound.activeSelf && Time.timeScale == 0);
		Assert.Equal("L", game.objective.text);
		while (game.objective.text != game.manager.ObjectiveTexts[7]) {
			Assert.False(game.ok.interactable || !typing.isPlaying);
			Engine.Frame();
		}
		// Within 0.1 s (six frames) of the last character, OK turns on and the typing sound stops.
		game.Do("wait 0.1");
		Assert.True(game.ok.interactable && !typing.isPlaying);
		Assert.False(Play(8, 1).manager.Sound.activeSelf);
	}

	[Fact]
	public void CutScenePlaysForItsTimeThenTheObjectiveIsTyped () {
		var game = Play(5);
		var cutScene = game.manager.Levels[4].transform.GetChild(0).gameObject;
		// 7.9 s is 474 frames: the cut scene is still on, time is unpaused and nothing is typed;
		// 0.2 s later the cut scene is gone and typing has paused the game.
		game.Do("wait 7.9");
		Assert.True(cutScene.activeSelf && Time.timeScale == 1 && game.objective.text == "");
		Assert.StartsWith("objective=\"L", game.Do("wait 0.2"));
		Assert.True(!cutScene.activeSelf && Time.timeScale == 0);
	}

	[Fact]
	public void OkOnceTypedHidesThePanelAndResumesPlay () {
		var game = Play(8);
		game.Do("ok");
		Assert.Equal(0, Time.timeScale);
		Run(game, "wait 3", "ok");
		Assert.True(!game.ok.transform.parent.gameObject.activeSelf && Time.timeScale == 1);
	}

	[Fact]
	public void TimerCountsDownAndFailsTheLevelOnceAtZero () {
		var game = Play(1);
		Assert.Contains("timer=02:00", game.Do("wait 3"));
		// 120 minus 30.5 leaves 89.5 s, expected as 01:29, so fractions are dropped; the first
		// three seconds do not count because the typing pauses the game.
		Assert.Contains("timer=01:29", Run(game, "ok", "wait 30.5"));
		Assert.Contains("timer=00:00", game.Do("wait 89"));
		// At 00:00 the timer has stopped, but the fail panel is not shown until one second later.
		Assert.False(game.manager.allowTimer || game.ui.LevelFailPanel.activeSelf);
		Assert.Contains("fail=True", game.Do("wait 1"));
	}

	[Fact]
	public void OnlyTheLastKillShowsTheSuccessPanelWhichStopsTheTimer () {
		var game = Play(4);
		Assert.Contains("enemies=0 / 3", game.Do("wait 12"));
		Assert.Contains("enemies=2 / 3 success=False", Run(game, "ok", "kill", "kill", "wait 2"));
		// After success timeScale is 0, so deltaTime and Time.time stand still through the 60
		// seconds of frames.
		Assert.Contains("enemies=3 / 3 success=True fail=False timeScale=0", Run(game, "kill", "wait 60"));
	}

	[Fact]
	public void GuardedZoneFailsOnceAndOnlyForEnemies () {
		var game = Playing();
		Assert.Contains("fail=False", Run(game, "enter Player", "wait 2"));
		Assert.Contains("fail=True", Run(game, "enter Enemy", "wait 2"));
		// Reset by hand so that the third entry shows whether a second fail would appear.
		game.ui.LevelFailPanel.SetActive(false);
		Time.timeScale = 1;
		Assert.Contains("fail=False", Run(game, "enter Enemy", "wait 2"));
	}

	[Fact]
	public void EscapeZoneDestroysEnemiesAndFailsFromTheSecond () {
		var game = Playing();
		Assert.Contains("fail=False", Run(game, "escape Enemy", "wait 2"));
		Assert.DoesNotContain(Engine.Scene, g => g.tag == "Enemy");
		Assert.Contains("fail=True", Run(game, "escape Enemy", "wait 2"));
	}

	[Fact]
	public void VehicleHitStopsTheCivilianAndLoosensOnlyTheBones () {
		var game = Playing();
		var bones = game.civilian.GetComponentsInChildren<Rigidbody>();
		var colliders = game.civilian.GetComponentsInChildren<Collider>();
		Assert.True(bones[2].isKinematic && colliders[1].isTrigger && !bones[0].isKinematic && !colliders[0].isTrigger);
		Assert.Contains("bonesLoose=False civilian=(0.0, 0.0, 1.0)", Run(game, "wait 1", "hit Untagged"));
		Assert.Contains("bonesLoose=True civilian=(0.0, 0.0, 1.0)", game.Do("hit Vehicle"));
		Assert.Matches("fail=True.*civilian=\\(0.0, 0.0, 1.0\\)", game.Do("wait 2"));
		Assert.False(bones[1].isKinematic || colliders[2].isTrigger || colliders[0].enabled || game.civilian.GetComponent<Animator>().enabled);
	}

	[Fact]
	public void EnemyFacesThePlayerAndItsBulletsAimAtItThenGo () {
		var game = Playing();
		Run(game, "fire", "wait 1");
		var aim = (game.gun.transform.position - game.enemy.BulletPos.position).normalized;
		Assert.True(game.enemy.GetComponent<Animator>().GetBool("Shoot"));
		Assert.Equal(-1, game.enemy.transform.forward.z, 4);
		Assert.Equal(aim.y, Object.FindObjectOfType<DestroyBullet>().transform.forward.y, 4);
		// The bullet is still present 2.9 s after firing and gone by 3.1 s.
		Assert.Contains("bullets=1", game.Do("wait 1.9"));
		Assert.Contains("bullets=0", game.Do("wait 0.2"));
	}

	[Fact]
	public void FadeSwapsTheViews1Point2SecondsAfterItStarts () {
		var game = Playing();
		Assert.EndsWith("fade=1.00 fadeSwapped=False", game.Do("wait 5.1"));
		// With duration 1 the factor moves 1/60 per frame, so a two-decimal reading of 0.9x means
		// the reverse began about six frames ago or fewer.
		Assert.Contains("fade=0.9", game.Do("wait 0.2"));
		Assert.True(game.fade.ObjsToEnable[0].activeSelf && !game.fade.ObjsToDisable[0].activeSelf);
		Assert.EndsWith("fade=0.00 fadeSwapped=True", game.Do("wait 1"));
	}

	[Fact]
	public void GunControlsZoomAimShootReloadAndHoldBreath () {
		var game = Playing();
		game.Do("zoom 2.7");
		// The zoom value of 2.7 gave zoom level 2; aiming shows the slider and aiming again hides
		// it.
		Assert.Contains("aimed=True zoom=2 breath=1 slider=True", game.Do("aim"));
		Assert.Contains("aimed=False zoom=2 breath=1 slider=False", game.Do("aim"));
		Assert.Contains("rounds=3", Run(game, "shoot", "shoot"));
		Assert.Contains("rounds=5", game.Do("reload"));
		Assert.Contains("breath=0", game.Do("breath"));
		Assert.Contains("breath=1", game.Do("release"));
	}
}

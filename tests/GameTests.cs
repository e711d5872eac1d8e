using UnityEngine;
using Xunit;

public class GameTests {
	static Program Start (int level, int sound = 0) {
		Engine.Clear();
		PlayerPrefs.SetInt("LevelSelected", level);
		PlayerPrefs.SetInt("Sound", sound);
		var game = new Program();
		Engine.Frame();
		return game;
	}

	[Fact]
	public void LevelStartTypesTheObjectiveWhilePlayIsFrozen () {
		var game = Start(8);
		Assert.True(game.manager.Levels[7].activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.True(game.ok.transform.parent.gameObject.activeSelf);
		Assert.Equal("L", game.objective.text);
		game.Do("wait 0.1");
		Assert.Equal("Leve", game.objective.text);
		Assert.True(game.manager.Sound.activeSelf);
	}

	[Fact]
	public void OkTurnsInteractableAndTheSoundStopsOnlyAtTheLastCharacter () {
		var game = Start(8);
		string text = game.manager.ObjectiveTexts[7];
		while (game.objective.text.Length < text.Length) {
			Assert.False(game.ok.interactable);
			Assert.True(game.objective.GetComponent<AudioSource>().isPlaying);
			Engine.Frame();
		}
		game.Do("wait 0.1");
		Assert.Equal(text, game.objective.text);
		Assert.True(game.ok.interactable);
		Assert.False(game.objective.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void SoundPreferenceOtherThanZeroTurnsSoundOff () {
		Assert.False(Start(8, 1).manager.Sound.activeSelf);
	}

	[Fact]
	public void CutScenePlaysForItsTimeThenTheObjectiveShows () {
		var game = Start(5);
		var cutScene = game.manager.Levels[4].transform.GetChild(0).gameObject;
		Assert.True(cutScene.activeSelf);
		Assert.Equal(1, Time.timeScale);
		game.Do("wait 7.9");
		Assert.True(cutScene.activeSelf);
		Assert.False(game.ok.transform.parent.gameObject.activeSelf);
		game.Do("wait 0.2");
		Assert.False(cutScene.activeSelf);
		Assert.True(game.ok.transform.parent.gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.StartsWith("L", game.objective.text);
	}

	[Fact]
	public void OkHidesThePanelAndResumesPlayOnceTyped () {
		var game = Start(8);
		game.Do("ok");
		Assert.Equal(0, Time.timeScale);
		game.Do("wait 3");
		game.Do("ok");
		Assert.False(game.ok.transform.parent.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TimerCountsDownAndFailsTheLevelAtZero () {
		var game = Start(1);
		game.Do("wait 3");
		Assert.Equal("02:00", game.manager.timerText.text);
		game.Do("ok");
		game.Do("wait 30.5");
		Assert.Equal("01:29", game.manager.timerText.text);
		game.Do("wait 89");
		Assert.Equal("00:00", game.manager.timerText.text);
		Assert.False(game.manager.allowTimer);
		Assert.False(game.ui.LevelFailPanel.activeSelf);
		game.Do("wait 1");
		Assert.True(game.ui.LevelFailPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void KillsCountUpAndOnlyTheLastWinsTheLevel () {
		var game = Start(9);
		Assert.Equal("0 / 2", game.enemies.RemainingEnemiesText.text);
		game.Do("wait 3");
		game.Do("ok");
		game.Do("kill");
		game.Do("wait 2");
		Assert.Equal("1 / 2", game.enemies.RemainingEnemiesText.text);
		Assert.False(game.ui.LevelSuccessPanel.activeSelf);
		game.Do("kill");
		game.Do("wait 2");
		Assert.True(game.ui.LevelSuccessPanel.activeSelf);
	}

	[Fact]
	public void WinningPausesPlaySoTheTimerCannotFailTheLevel () {
		var game = Start(4);
		game.Do("wait 12");
		game.Do("ok");
		for (int i = 0; i < 3; i++) game.Do("kill");
		game.Do("wait 60");
		Assert.True(game.ui.LevelSuccessPanel.activeSelf);
		Assert.False(game.ui.LevelFailPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}
}

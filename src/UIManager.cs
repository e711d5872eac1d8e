/*
 * After a one-second wait in scaled time, shows the success or fail panel and pauses the game;
 * InnocentKilled starts the fail sequence as a coroutine.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour {

	public GameObject LevelSuccessPanel;
	public GameObject LevelFailPanel;

	public IEnumerator ShowLevelSuccess()
	{
		yield return new WaitForSeconds (1f);
		LevelSuccessPanel.SetActive (true);
		Time.timeScale = 0;
	}

	public IEnumerator ShowLevelFail()
	{
		yield return new WaitForSeconds (1f);
		LevelFailPanel.SetActive (true);
		Time.timeScale = 0;
	}

	public void InnocentKilled()
	{
		StartCoroutine (ShowLevelFail ());
	}
}

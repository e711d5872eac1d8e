/*
 * Reads the selected level from PlayerPrefs, using 8 if none is stored, then turns on that level's
 * object and sets its enemy count, optional countdown and optional cut-scene. Play is then frozen
 * with timeScale 0 while the objective text types out, and the OK button resumes it. While the
 * timer is on, Update counts down and fails the level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {

	public int currentLevel;
	public GameObject OkBtn;
	public GameObject[] Levels;
	public string[] ObjectiveTexts;
	public Text Objective;
	public GameObject Sound;
	UIManager UIM;


	

	[Space(10)]
	public Text timerText;
	public float Level_clockTime;
	public bool allowTimer;



	bool HasCutScene;
	float waitTime;


	// Use this for initialization
	void Awake () {
		UIM = FindObjectOfType<UIManager>();
		currentLevel = PlayerPrefs.GetInt("LevelSelected",8);
		// Levels is indexed from 0 but level numbers start at 1, so level 3 uses Levels[2].
		Levels [currentLevel - 1].SetActive(true);
		SetLevelTasks ();

		// A stored Sound value of 0, or no stored value, turns the Sound object on.
		if (PlayerPrefs.GetInt("Sound",0) == 0) {
			Sound.SetActive(true);
			}
			else{
			Sound.SetActive(false);
			}
		}

	void SetLevelTasks()
	{
		switch (currentLevel) {
		case 1:
		allowTimer = true;
		Level_clockTime = 120;

			break;
			case 2:
			CheckEnemiesStatus.LevelEnemies = 4;
			allowTimer = true;
			Level_clockTime = 70;
			HasCutScene = true;
			waitTime = 10f;
			
			break;
			case 3:
			CheckEnemiesStatus.LevelEnemies = 3;
			HasCutScene = true;
			waitTime = 18;
			
			break;
			case 4:
			CheckEnemiesStatus.LevelEnemies = 3;
			HasCutScene = true;
			waitTime = 8f;
			allowTimer = true;
			Level_clockTime = 60;
			
			break;
			case 5:
			CheckEnemiesStatus.LevelEnemies = 4;
			HasCutScene = true;
			waitTime = 8f;
			allowTimer = true;
			Level_clockTime = 90;
			break;
			case 6:
			CheckEnemiesStatus.LevelEnemies = 5;
			break;
			case 7:
			CheckEnemiesStatus.LevelEnemies = 6;
			break;
			case 8:
			CheckEnemiesStatus.LevelEnemies = 1;
			break;
			case 9:
			CheckEnemiesStatus.LevelEnemies = 2;
			break;
			case 10:
			CheckEnemiesStatus.LevelEnemies = 4;
			break;
		}
		// Cut-scene levels keep time running and show the level's first child for waitTime seconds
		// before the objective panel appears; other levels pause at once.
		if (HasCutScene) {
			Time.timeScale = 1f;
			Levels [currentLevel - 1].transform.GetChild(0).gameObject.SetActive(true);


			StartCoroutine(waitForCutScene());
		} 
		else {
			Time.timeScale = 0;
			OkBtn.transform.parent.gameObject.SetActive(true);
			
			StartCoroutine(writeText(Objective, ObjectiveTexts[currentLevel - 1], 0.03f));
		}
		}


	IEnumerator waitForCutScene()
	{
		yield return new WaitForSeconds (waitTime);
		Levels [currentLevel - 1].transform.GetChild(0).gameObject.SetActive(false);
		OkBtn.transform.parent.gameObject.SetActive(true);
		Time.timeScale = 0;
		
		StartCoroutine(writeText(Objective, ObjectiveTexts[currentLevel - 1], 0.03f));
	}

	IEnumerator writeText(Text obj, string text, float speed)
	{
		
		string gradualText = string.Empty;
		obj.text = "_";
		// text over time
		for (int i = 0; i < text.Length; i++) {
			gradualText += text[i];
			obj.text = gradualText;
			// Waiting uses real time because timeScale is 0 while the panel is shown, and a scaled
			// wait would never finish.
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(speed));
			// On the last character the OK button becomes clickable and the objective's
			// AudioSource stops.
			if(i == text.Length -1)
			{
				OkBtn.GetComponent<Button>().interactable = true;
				obj.GetComponent<AudioSource>().Stop();
			}
		}
		
		obj.text = text;
	}

	public void OkBtnClicked()
	{
		OkBtn.transform.parent.gameObject.SetActive(false);
		// Restoring timeScale makes deltaTime nonzero again, so the countdown only starts after OK
		// is pressed.
		Time.timeScale = 1;
	}
	
	
	
	
	public static class CoroutineUtil
	{
		public static IEnumerator WaitForRealSeconds(float time)
		{
			float start = Time.realtimeSinceStartup;
			
			while (Time.realtimeSinceStartup < start + time)
			{
				yield return null;
			}
		}
	}




	// Update is called once per frame
	void Update () {

		if (allowTimer){
		LevelTimer();
		
			// Failing below 1 rather than 0 ends the level as soon as the label reads 00:00, and
			// clearing allowTimer starts the fail coroutine only once.
			if (Level_clockTime <1)
			{
			StartCoroutine( UIM.ShowLevelFail() );
			allowTimer = false;
			}
		}
		}



	public void LevelTimer(){
		if(Level_clockTime > 0){
			Level_clockTime -= Time.deltaTime;
		}
		
		// The casts truncate: 75.4 seconds gives minutes 1 and seconds 15, shown as "01:15".
		int seconds = (int)Level_clockTime % 60;
		int minutes = (int)Level_clockTime / 60;
		
		timerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
	}

}

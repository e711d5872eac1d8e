/*
 * Counts enemy kills against the static per-level total that GamePlayManager sets, keeps a "killed
 * / total" label current, and starts the UIManager level-success coroutine when the count equals
 * the total.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckEnemiesStatus : MonoBehaviour {

	int EnemiesKilled;
	public static int LevelEnemies;

	GamePlayManager GPM;
	UIManager UIM;
	public Text RemainingEnemiesText;
	// Use this for initialization
	void Start () {
		UIM = FindObjectOfType<UIManager>();
		GPM = FindObjectOfType<GamePlayManager>();
		EnemiesKilled = 0;
		RemainingEnemiesText.text = EnemiesKilled + " / " + LevelEnemies;
	}

	
	public void EnemiesDoneStatus()
	{
		EnemiesKilled++;
		RemainingEnemiesText.text = EnemiesKilled + " / " + LevelEnemies;
		
		
		if (EnemiesKilled == LevelEnemies) {
			StartCoroutine(UIM.ShowLevelSuccess());
		}
	}
}

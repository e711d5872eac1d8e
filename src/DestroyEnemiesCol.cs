/*
 * Destroys enemies that enter the trigger; from the second one onward, each entry starts the
 * level-fail coroutine, using a static counter shared by all instances.
 */
using UnityEngine;

public class DestroyEnemiesCol : MonoBehaviour {

	static int EnemiesCounter;

	// Use this for initialization
	void Start () {
		EnemiesCounter = 0;
	}
	
	void OnTriggerEnter (Collider col)
	{
		if (col.tag == "Enemy") {
			Destroy(col.gameObject);
			
			EnemiesCounter ++;
			
			if (EnemiesCounter > 1) {
				
				StartCoroutine(FindObjectOfType<UIManager>().ShowLevelFail());
			}

		}
	}
}

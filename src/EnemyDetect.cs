/*
 * Starts the level-fail coroutine only the first time an object tagged "Enemy" enters the trigger.
 */
using UnityEngine;

public class EnemyDetect : MonoBehaviour {

	bool Break;
	void OnTriggerEnter(Collider obj)
	{
		if (obj.tag == "Enemy" && !Break) {
			StartCoroutine(FindObjectOfType<UIManager>().ShowLevelFail());
			Break = true;
		}
	}
}

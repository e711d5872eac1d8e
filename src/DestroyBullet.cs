using UnityEngine;
using System.Collections;

public class DestroyBullet : MonoBehaviour {

	public Transform Target;

	// Use this for initialization
	void Start () {
		transform.LookAt (Target.position);
		StartCoroutine ("DestructBull");
	}
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider obj) {
		// Each trigger starts another 3-second countdown, but the one from Start always ends
		// first.
		StartCoroutine ("DestructBull");
		}

	IEnumerator DestructBull() {
		yield return new WaitForSeconds(3f);
		Destroy(this.gameObject);
	}
}

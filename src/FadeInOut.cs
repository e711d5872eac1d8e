/*
 * Waits four seconds and plays a TweenColor forward, then 1.2 seconds later hides one set of
 * objects, shows another, and plays the tween in reverse.
 */
using UnityEngine;
using System.Collections;

public class FadeInOut : MonoBehaviour {

	public GameObject FadeInOutObj;
	public GameObject[] ObjsToEnable;
	public GameObject[] ObjsToDisable;
	// Use this for initialization
	void Start () {
		StartCoroutine (waitForTime ());
	}
	
	IEnumerator waitForTime()
	{
		yield return new WaitForSeconds (4);
		FadeInOutObj.GetComponent<TweenColor>().PlayForward();
		yield return new WaitForSeconds (1.2f);
		foreach (GameObject visualObjs in ObjsToDisable) {
			visualObjs.SetActive(false);
		}
		foreach (GameObject visualObjs in ObjsToEnable) {
			visualObjs.SetActive(true);
		}

		FadeInOutObj.GetComponent<TweenColor>().PlayReverse();
	}
}

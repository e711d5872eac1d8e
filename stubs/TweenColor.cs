// A stand-in for the tween library's TweenColor: moves its factor towards 1 or 0 over duration (scaled time).
using System;
using UnityEngine;

public class TweenColor : MonoBehaviour {
	public float duration = 1f;
	public float factor;
	float target;

	void Update () {
		float step = Time.deltaTime / duration;
		factor = target > factor ? Math.Min(target, factor + step) : Math.Max(target, factor - step);
	}

	public void PlayForward () { target = 1; }
	public void PlayReverse () { target = 0; }
}

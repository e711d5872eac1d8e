// A stand-in for the tween library's TweenColor: fades value from one colour to the other over duration (scaled time).
using System;
using UnityEngine;

public class TweenColor : MonoBehaviour {
	public Color from, to, value;
	public float duration = 1f;
	public float factor;
	float target;

	void Update () {
		float step = Time.deltaTime / duration;
		factor = target > factor ? Math.Min(target, factor + step) : Math.Max(target, factor - step);
		value = Color.Lerp(from, to, factor);
	}

	public void PlayForward () { target = 1; }
	public void PlayReverse () { target = 0; }
}

// A stand-in for the shooter kit's player controller: only its breath (sway) factor.
using UnityEngine;

public class FPSController : MonoBehaviour {
	public float breath = 1f;

	public void Holdbreath (float value) { breath = value; }
}

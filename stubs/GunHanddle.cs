// A stand-in for the shooter kit's gun: a clip of rounds, aiming and a zoom level.
using UnityEngine;

public class GunHanddle : MonoBehaviour {
	public int clipSize = 5, rounds = 5, zoomLevel = 1;
	public bool aiming;

	public void Shoot () { if (rounds > 0) rounds--; }
	public void Reload () { rounds = clipSize; }
	public void Zoom () { aiming = !aiming; }
	public void ZoomAdjust (int level) { zoomLevel = level; }
}

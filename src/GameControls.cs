/*
 * Routes UI input to the gun and its FPSController: the slider value goes to ZoomAdjust, buttons
 * call Shoot, Reload and Zoom, and breath press/release pass 0 and 1 to Holdbreath.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControls : MonoBehaviour {
	public GunHanddle gunHandle;
	public Slider ZoomSlider;
	FPSController FPSMotor;
	bool zoomEnabled;
	// Use this for initialization
	void Start () {
		zoomEnabled = false;
		// Read from the gun's own GameObject; the breath handlers rely on Start having set it.
		FPSMotor = gunHandle.GetComponent<FPSController>();
	}
	public void OnChangingValues()
	{
		// The cast truncates, so a slider value of 2.7 becomes 2.
		int ZoomValue = (int)ZoomSlider.value;
		print(ZoomValue);
		gunHandle.ZoomAdjust(ZoomValue);
	}
	public void ShootBullet()
	{
		gunHandle.Shoot();
	}
	public void SwitchAim()
	{
		if(zoomEnabled)
		{
			ZoomSlider.gameObject.SetActive(false);
		}
		else
		{
			ZoomSlider.gameObject.SetActive(true);
		}
		// zoomEnabled starts false, so the first call shows the slider and the next hides it.
		zoomEnabled = !zoomEnabled;
		gunHandle.Zoom ();
	}
	public void ReloadGun()
	{
		gunHandle.Reload();
	}
	public void HoldBreathDown()
	{
		FPSMotor.Holdbreath(0f);
	}
	public void HoldBreathUp()
	{
		FPSMotor.Holdbreath(1f);
	}
}

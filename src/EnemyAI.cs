/*
 * Enemy that turns toward its Target every frame and sets the animator's "Shoot" flag at start;
 * ShootTarget spawns a bullet at BulletPos and hands it the Target to aim at.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {

	public GameObject Target;
	public GameObject BulletPrefab;
	public Transform BulletPos;
	Animator anim;
	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();
		anim.SetBool("Shoot", true);
		}
	
	// Update is called once per frame
	void Update () {

		transform.LookAt (Target.transform.position);
	}




	public void ShootTarget()
	{
		GameObject Bullet = Instantiate (BulletPrefab, BulletPos.position, Quaternion.identity);
		Bullet.GetComponent<DestroyBullet> ().Target = Target.transform;
		Bullet.SetActive (true);
	}
}

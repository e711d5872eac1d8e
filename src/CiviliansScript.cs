/*
 * Civilian that starts with its ragdoll off; when an object tagged "Vehicle" hits it, it stops any
 * spline movement, disables its own collider and animator, switches the ragdoll on and reports an
 * innocent kill to the UIManager.
 */
using UnityEngine;

public class CiviliansScript : MonoBehaviour {


		void Awake()
		{
			SwitchRagdoll (
		false, 
		this.transform.GetComponentsInChildren<Rigidbody>(), 
		this.transform.GetComponentsInChildren<Collider>());
		}

		void OnCollisionEnter(Collision col){
			
		if (col.gameObject.tag == "Vehicle") {
			
			print("Enable Ragdoll");
			ApplyDamage();
			
		}
			
		}
			public void SwitchRagdoll(bool onOff , Rigidbody[] rbzRagdoll , Collider[] colzRagdoll )
		{
			foreach(Rigidbody rb in rbzRagdoll)
			{
				// The root's own Rigidbody and Collider are skipped so that only child bones
				// change: with onOff true, bones stop being kinematic and colliders stop being
				// triggers.
				if(rb != GetComponent<Rigidbody>() ){
					rb.isKinematic = !onOff;
					
				}
				
			}
			
			foreach( Collider _col in  colzRagdoll)
			{
				if(  _col != GetComponent<Collider>() ){
					_col.isTrigger = !onOff;
				}
			}
		}
		
		public void ApplyDamage(){
			
			if (GetComponent<SWS.splineMove>())
			{
			GetComponent<SWS.splineMove>().Stop();
			}
			
				GetComponent<Collider>().enabled = false;
				GetComponent<Animator>().enabled = false;
				
				SwitchRagdoll(true , 
				this.transform.GetComponentsInChildren<Rigidbody>(), this.transform.GetComponentsInChildren<Collider>());

			FindObjectOfType<UIManager>().InnocentKilled();
		}
}

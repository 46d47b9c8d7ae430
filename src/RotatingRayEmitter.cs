/*
 * Spins the object at 200 degrees per second about the world up axis and casts a ray along its
 * facing, logging each hit and enabling EnemyAI on the root when the ray meets a "soldier" or
 * "PlayerSoldier" collider.
 */
using UnityEngine;

[System.Serializable]
public class RotatingRayEmitter : MonoBehaviour {

	
	private Vector3 targetDir; 
	
	public void  Start ()
    {
    }
    
	
	public void Update()
{
		// At 200 degrees per second, one full sweep takes about 1.8 seconds.
		transform.Rotate(Vector3.up * Time.deltaTime * 200);
		
		targetDir = transform.forward;
				
		RaycastHit  hit;
 			
				if (Physics.Raycast(transform.position + new Vector3(0,.3f,0), targetDir, out hit)) {
				
				Vector3 direction = hit.point - transform.position;
				
				Vector3 reflectionDirection = Vector3.Reflect(direction, hit.normal);
				
				Debug.DrawLine (transform.position , hit.point, Color.red);
					
				Debug.DrawRay (hit.point, reflectionDirection, Color.green);
				
				print("Rotator is hitting: " +  hit.collider.gameObject.name);
				
				// EnemyAI is only turned on here, never turned off.
				if(hit.collider.tag == "soldier" || hit.collider.tag == "PlayerSoldier")
				((EnemyAI) transform.root.gameObject.GetComponent(typeof(EnemyAI))).enabled = true;
				}
		
}

}

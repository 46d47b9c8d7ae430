/*
 * Switches an enemy between EnemyPatrolAI and RobotAI. While the player object is within
 * switchingScriptDist and health.s is positive, a ray cast from one unit above the enemy enables
 * RobotAI and disables patrol when it hits part of the player's hierarchy. Out of range or after
 * death, patrol is enabled and RobotAI disabled.
 */
using UnityEngine;

[System.Serializable]
public class RobotPatrolAndAIswitch : MonoBehaviour {

	public float switchingScriptDist = 30;
	public NavMeshAgent myAgent;
	public float dist;
	public GameObject player;
	
	public GameObject myFlash;
	
	public void  Start ()
    {
    	myAgent = (NavMeshAgent) this.gameObject.GetComponent(typeof(NavMeshAgent));
    	
    	player = GameObject.Find("soldier3rdPerson");
    }//Start
    
    
	public void  Update ()
    {
    
    	
    	// When in range but the ray hits something else, whichever script is enabled stays as it
    	// is.
    	if(Vector3.Distance(player.transform.position, transform.position) < switchingScriptDist
		&& health.s > 0)
		{
		// see if enemy can see player
				RaycastHit  hit;
 			
				if (Physics.Raycast(transform.position + new Vector3(0,1f,0), player.transform.position - transform.position, out hit))
				{
				
				Vector3 direction = hit.point - transform.position;
				
				Vector3 reflectionDirection = Vector3.Reflect(direction, hit.normal);
				
				// The debug line starts 0.5 up while the ray starts 1 up, so it only roughly shows
				// the cast.
				Debug.DrawLine (transform.position + new Vector3(0,.5f,0), hit.point, Color.red);
					
				Debug.DrawRay (hit.point, reflectionDirection, Color.green);
				
				if(hit.collider.gameObject.transform.root.gameObject.name == "soldier3rdPerson")
				{
					((EnemyPatrolAI) this.gameObject.GetComponent(typeof(EnemyPatrolAI))).enabled = false;
					((RobotAI) this.gameObject.GetComponent(typeof(RobotAI))).enabled = true;
				}
				
				}
		}
		
		else
		{
			((RobotAI) this.gameObject.GetComponent(typeof(RobotAI))).enabled = false;
			((EnemyPatrolAI) this.gameObject.GetComponent(typeof(EnemyPatrolAI))).enabled = true;
		}
   		
   		// Once health.s reaches zero, the flash is hidden on every frame.
   		if(health.s <= 0){
   		if(myFlash) myFlash.SetActive(false);
   		} //health
   		
  	}
}

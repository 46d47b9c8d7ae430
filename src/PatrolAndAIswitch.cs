/*
 * Picks each frame between EnemyPatrolAI and EnemyAI for this enemy, relative to the object named
 * "soldier3rdPerson". Patrol is enabled at or beyond switchingScriptDist, or when health.s is at
 * most zero. Within range, chase is enabled only when a raycast's first hit has that name at its
 * root. Otherwise the current choice stays.
 */
using UnityEngine;

public class PatrolAndAIswitch : MonoBehaviour
{
	public NavMeshAgent myAgent;
	public float dist;
	public GameObject player;
	public float switchingScriptDist = 30;
	public GameObject myFlash;

	public void Start()
	{
		myAgent = gameObject.GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;
		player = GameObject.Find("soldier3rdPerson");
	}

	public void Update()
	{
		if (Vector3.Distance(player.transform.position, transform.position) >= switchingScriptDist || health.s <= 0)
		{
			(gameObject.GetComponent(typeof(EnemyAI)) as EnemyAI).enabled = false;
			(gameObject.GetComponent(typeof(EnemyPatrolAI)) as EnemyPatrolAI).enabled = true;
		}
		else
		{
			RaycastHit hit;
			// The ray starts 1.45 units above the pivot but aims from the pivot. The lines and
			// reflection below are drawn only in the Scene view.
			if (Physics.Raycast(transform.position + new Vector3(0, 1.45f, 0), player.transform.position - transform.position, out hit))
			{
				Vector3 reflectionDirection = hit.point - transform.position;
				Vector3 reflectionNormal = Vector3.Reflect(reflectionDirection, hit.normal);
				Debug.DrawLine(transform.position, hit.point, Color.red);
				Debug.DrawRay(hit.point, reflectionNormal, Color.green);

				if (hit.collider.gameObject.transform.root.gameObject.name == "soldier3rdPerson")
				{
					(gameObject.GetComponent(typeof(EnemyPatrolAI)) as EnemyPatrolAI).enabled = false;
					(gameObject.GetComponent(typeof(EnemyAI)) as EnemyAI).enabled = true;
				}
			}
		}

		// Turns myFlash off, if assigned, once health.s is at most zero.
		if (health.s <= 0) if (myFlash) myFlash.SetActive(false);
	}
}

using UnityEngine;

[System.Serializable]
public class EnemyPatrolAI : MonoBehaviour
{
	//an empty array to control all patrol routes
	public Transform[] AllDestinations;
	//navmesh decleration
	//holds our destionation nav mesh component
	public NavMeshAgent  navAgent;
	//holds our current translations
	public Transform currentDest;
	//e.g are we in the destinations position now
	public bool getInDestSelection;
	public AnimationClip[] StaticAnimations;
	public AnimationClip runAnim;
	//we use these ints while setting thake pauses  to rest
	public int patrolPointLeastDelay;
	public int patrolPointMostDelay;
	public GameObject myFlash;
	public float patrolspeed = 1.5f;
	[System.NonSerialized] public static bool playerDead;
	//holds what is our destination distance value

	public float patrolPointDist = 3;
	[System.NonSerialized] public static int myHealth;
	public void Start ()
	{
		// These fields are static, so every guard's Start resets the same shared values.
		playerDead = false;
		myHealth = 3;
		Invoke ("SelectFirstDest", 0);
		navAgent = gameObject.GetComponent (typeof(NavMeshAgent)) as NavMeshAgent ;
		navAgent.speed = patrolspeed;
	}

	public void  OnEnable ()
	{
		Invoke ("SelectFirstDest", 0);
		navAgent = gameObject.GetComponent (typeof(NavMeshAgent)) as NavMeshAgent ;
		navAgent.speed = patrolspeed;
		// The stopping distance matches the arrival radius in Update, so the agent halts where the
		// pause is triggered.
		navAgent.stoppingDistance = patrolPointDist;
		//disable our flash
		myFlash.SetActive (false);
	}

	public void  Update ()
	{
		// The flag makes this branch run once per destination. It stays false until
		// SelectFirstDest picks the next point.
		if (Vector3.Distance (transform.position, currentDest.position) <= patrolPointDist && getInDestSelection == true) {
			getInDestSelection = false;
			// The integer Random.Range excludes the upper bound, so 2 and 5 give a pause of 2, 3
			// or 4 seconds.
			Invoke ("SelectFirstDest", Random.Range (patrolPointLeastDelay, patrolPointMostDelay));
			//play various staticc animations
			var animIndex = Random.Range (0, StaticAnimations.Length);
			navAgent.Stop (true);
			animation.Stop (runAnim.name);
			// Each idle clip's layer is set to its index in StaticAnimations.
			animation [StaticAnimations [animIndex].name].layer = animIndex;
			animation [StaticAnimations [animIndex].name].wrapMode = WrapMode.Loop;
			animation.Play (StaticAnimations [animIndex].name, PlayMode.StopAll);
		} else if (Vector3.Distance (transform.position, currentDest.position) > patrolPointDist) {
			navAgent.Resume ();
			navAgent.speed = patrolspeed;
			navAgent.destination = currentDest.position;
			animation.Play (runAnim.name, PlayMode.StopAll);
		}
	}

	public void SelectFirstDest ()
	{
		//transforms the value off our current transform
		//we picking are first position for the ai
		currentDest = AllDestinations [Random.Range (0, AllDestinations.Length)];
		//re-init value off our current transform value
		//the same value as wego to our position called or were currently at
		getInDestSelection = true;
		if (myFlash)
			myFlash.SetActive (false);
	}
}

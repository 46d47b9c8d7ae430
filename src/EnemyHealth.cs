using UnityEngine;

[System.Serializable]
public class EnemyHealth : MonoBehaviour
{
	//damage declerations
	public int noOfHits = 0; // serializing to set the value in the inspector
	public int myHealth;// set to zero so that we can set it in our start fucntion
	//dead body declerations
	public GameObject myDeadBody;
	public EnemyHealth healthScript;
	public Transform target;
	public Vector3 wantedpos;
	public Rect objRect;
	public Vector3 screenPos;
	public Texture clockFG;
	public float newBarWidth = 0;
	public float currentHealth = 0;

	private int btnHealthX = 0;
	private int btnHealthY = 0;
	private int btnHealthWidth = 0;
	private int btnHealthHeight = 0;
	public void Start ()
	{
		//reterive the cmponet and set the health to have the same as noof hits
		healthScript = gameObject.GetComponent (typeof(EnemyHealth)) as EnemyHealth;
		// Health restarts from noOfHits on every Start, so each hit counts as one point and any
		// inspector value for myHealth is overwritten. With noOfHits left at 0 the enemy is
		// replaced on its first frame.
		healthScript.myHealth = noOfHits;
	}

	public void  Update ()
	{
		// At zero or below, the corpse is spawned at the same position and rotation before this
		// object is removed.
		if (healthScript.myHealth <= 0) {
			Instantiate (myDeadBody, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}
}

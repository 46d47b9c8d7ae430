/*
 * Keeps a bar above the enemy facing the camera and scales its width to the remaining health from
 * EnemyHealth. The bar stays hidden until health first reaches one below noOfHits.
 */
using UnityEngine;
using System;

[Serializable]
public class HealthBarOnGOHead : MonoBehaviour
{
    public GameObject enemyGO;
    public EnemyHealth healthScript;
    public float totalWidth;
    public float percent;
    public float noOfHits;

    void Start()
    {
        enemyGO = this.transform.root.gameObject;
        healthScript = (EnemyHealth)enemyGO.GetComponent(typeof(EnemyHealth));
        totalWidth = this.transform.localScale.x;
        percent = healthScript.myHealth;

        InvokeRepeating("KrashPrash", 2, 2);

        renderer.enabled = false;
        }

    public void KrashPrash()
    {

    }

    void Update ()
    {
			// For example, myHealth 3 with noOfHits 5 gives 0.6, so the bar is 60% of its starting
			// width.
			percent = healthScript.myHealth / noOfHits;
			this.transform.LookAt (Camera.main.transform.position);
			this.transform.localScale = new Vector3 (totalWidth * percent, this.transform.localScale.y, this.transform.localScale.z);
		    if(healthScript.myHealth == noOfHits-1)
		        renderer.enabled = true;
	}
}

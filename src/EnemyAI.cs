/*
 * Drives an enemy that either chases the target on a NavMeshAgent or stands in place. In both
 * cases it turns to face the target and casts a ray from chest height toward targetPlayer. While
 * that ray reaches the soldier, each frame starts an Attack and drains health.s by takeHealth.
 * When the ray reaches anything else, BeReadyToAttack runs. Attack sets readyFire, waits half a
 * second and fires only if readyFire is still set, so BeReadyToAttack cancels a pending shot by
 * clearing it. Start reads the shop upgrades saved in PlayerPrefs, so a purchase affects only
 * enemies that start afterwards.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
[Serializable]
public class EnemyAI : MonoBehaviour
{
	Vector3 targetDir;
	public NavMeshAgent navAgent;
	public GameObject target;
	public AnimationClip runAnim, attackAnim, fireReadyAnim, DeathAnim, idleAnim, aimStandingAnim;
	public float runningStartingDistance = 50, attackDist = 20, runningSpeed = 5;
	private bool readyFire;
	public bool isMovingEnemy;
	public bool isStaticEnemy;
	public GameObject muzzleFlash;
	public AudioClip gunFire;
	public bool allowGunFire;
	public int myHealth;
	public Transform targetPlayer;
	public float takeHealth;
	public GameObject heroOnscreenBlood;

    public float repeatFireSoundTimer= 1f;
	void Start ()
	{
        // The armour upgrade halves the damage per frame. Night vision shrinks the chase range,
        // for example from 50 to about 33.3.
        if(PlayerPrefs.GetString("isArmourUpgraded")=="True")
            takeHealth/=2;
        if(PlayerPrefs.GetString("isNightVision")=="True")
            runningStartingDistance/=1.5f;
        
		// Rays and damage aim at this transform, while movement and facing follow target, so the
		// two can be different objects.
		targetPlayer = GameObject.Find ("soldier3rdPerson").transform;
		allowGunFire = true;
		navAgent = (NavMeshAgent)this.gameObject.GetComponent (typeof(NavMeshAgent));
		//with anims with good layering
		animation [runAnim.name].layer = 1;
		animation [attackAnim.name].layer = 2;
		if (fireReadyAnim) {
			animation [fireReadyAnim.name].layer = 3;
			animation [fireReadyAnim.name].speed = 0.6f;
			// ClampForever holds the last frame, so the ready pose stays after it finishes playing
			// once.
			animation [fireReadyAnim.name].wrapMode = WrapMode.ClampForever;
		}
		animation [runAnim.name].wrapMode = WrapMode.Loop;
		animation [attackAnim.name].wrapMode = WrapMode.Loop;
		animation [idleAnim.name].wrapMode = WrapMode.Loop;
		// At speed 0 the aim clip stays frozen on whichever frame it starts.
		animation [aimStandingAnim.name].speed = 0;
		animation [attackAnim.name].speed = 0.7f;
		if (navAgent && isMovingEnemy) {
			navAgent.destination = target.transform.position;
			navAgent.stoppingDistance = attackDist;
			navAgent.speed = runningSpeed;
		}
	}

	/// <summary>
	/// Repeats Start's agent setup, so a re-enabled enemy chases again. On the first enable this
	/// runs before Start.
	/// </summary>
	void OnEnable ()
	{
		navAgent = (NavMeshAgent)this.gameObject.GetComponent (typeof(NavMeshAgent));
		if (navAgent && isMovingEnemy) {
			navAgent.destination = target.transform.position;
			navAgent.stoppingDistance = attackDist;
			navAgent.speed = runningSpeed;
		}
	}

	void Update ()
	{
		if (isMovingEnemy) {
			// Chases only while the target is within runningStartingDistance and the agent has a
			// path. Otherwise the else branch stops the agent and schedules BackToPatrol.
			if (Vector3.Distance (target.transform.position, transform.position) < runningStartingDistance && navAgent.hasPath) {
				if (Vector3.Distance (target.transform.position, transform.position) <= attackDist) {
					// Inside attackDist the agent halts, and the enemy turns to face the target
					// and shoot instead of moving.
					navAgent.Stop (true);
					transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (target.transform.position - transform.position), Time.deltaTime * 9);
					// Zeroing the x and z angles keeps the body upright when the target stands
					// higher or lower.
					transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
					// The run-clip check keeps the ready pose from cutting off a run animation
					// that is still playing.
					if (!readyFire && fireReadyAnim && !animation.IsPlaying (runAnim.name))
						animation.Play (fireReadyAnim.name, PlayMode.StopAll);
					targetDir = targetPlayer.position - transform.position;
					RaycastHit hit;
			
					// The ray starts 1.45 units up. The incident and reflection vectors only feed
					// the debug lines drawn in the scene view.
					if (Physics.Raycast (transform.position + new Vector3 (0, 1.45f, 0), targetDir, out hit)) {
						Vector3 incident = hit.point - transform.position;
						Vector3 reflection = Vector3.Reflect (incident, hit.normal);
						Debug.DrawLine (transform.position + new Vector3 (0, 1.45f, 0), hit.point, Color.red);
						Debug.DrawRay (hit.point, reflection, Color.green);
						// The test uses the root's tag, so a hit on any child collider of the
						// soldier counts.
						if (hit.collider.gameObject.transform.root.gameObject.tag == "soldier") {
							StartCoroutine (Attack ());
							if (heroOnscreenBlood)
								heroOnscreenBlood.SetActive (true);
							// Damage is applied once per frame while the line holds. For example,
							// takeHealth 0.5 at 60 frames a second removes 30 a second.
							// GUIController.gotTarget, or a time scale of 0.5 or less, suspends
							// it.
							if (!GUIController.gotTarget && Time.timeScale > 0.5f)
								health.s -=takeHealth;
						}

                        else
                        {
							muzzleFlash.SetActive (false);
							BeReadyToAttack ();
                        }
                    }
				}
                else
                {
					// Between attackDist and the chase range, the agent gets the target's current
					// position again each frame and keeps running.
					navAgent.destination = target.transform.position;
					readyFire = false;
					animation.Play (runAnim.name, PlayMode.StopAll);
					navAgent.Resume ();
				}
			}
            else
            {
				navAgent.Stop (true);
				if (fireReadyAnim)
					animation.Play (fireReadyAnim.name, PlayMode.StopAll);
				// A new coroutine starts on every frame spent out of range, and each one hides the
				// muzzle flash five seconds later.
				StartCoroutine (BackToPatrol ());
			}
        }
		else if (isStaticEnemy) {
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (target.transform.position - transform.position), Time.deltaTime * 9);
			transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
			if (!readyFire && fireReadyAnim)
				animation.Play (fireReadyAnim.name, PlayMode.StopAll);
			targetDir = targetPlayer.position - transform.position;

			RaycastHit hit;
			if (Physics.Raycast (transform.position + new Vector3 (0, 1.45f, 0), targetDir, out hit)) {
				Vector3 incident = hit.point - transform.position;
				Vector3 reflection = Vector3.Reflect (incident, hit.normal);
				Debug.DrawLine (transform.position + new Vector3 (0, 1.45f, 0), hit.point, Color.red);
				Debug.DrawRay (hit.point, reflection, Color.green);
				print ("hit.collider.tag : " + hit.collider.tag);
				// Unlike the moving branch, this checks the tag of the collider that was hit, not
				// its root.
				if (hit.collider.tag == "soldier") {				
					StartCoroutine (Attack ());
					if (heroOnscreenBlood)
						heroOnscreenBlood.SetActive (true);				
					if (!GUIController.gotTarget && Time.timeScale > 0.5f)
                        health.s-=takeHealth;
				} else
					BeReadyToAttack ();
			}
        }
    }


	public IEnumerator Attack ()
	{
		// A dying enemy hides its flash and never fires.
		if (animation.IsPlaying (DeathAnim.name)) {
			muzzleFlash.SetActive (false);
			yield break; 
		}
		readyFire = true;
		yield return new WaitForSeconds (0.5f);
		// If BeReadyToAttack ran during the wait, readyFire is false and this shot is dropped.
		if (!readyFire)
			yield break;
		animation.Play (attackAnim.name, PlayMode.StopAll);
		if (muzzleFlash)
			muzzleFlash.SetActive (true);
		if (gunFire && allowGunFire) {
			// Blocks further gunfire sounds until allowGunFireTrue runs repeatFireSoundTimer
			// seconds later, so the default plays at most one shot sound a second.
			allowGunFire = false;
			Invoke ("allowGunFireTrue", repeatFireSoundTimer);
			if (PlayerPrefs.GetString ("SoundOn") == "True")
				audio.PlayOneShot (gunFire, 0.5F);
        }

    }

    public IEnumerator BackToPatrol()
    {
		yield return new WaitForSeconds(5);
		if(muzzleFlash)
		 	muzzleFlash.SetActive (false);   
    }

    /// <summary>
    /// Cancels any pending Attack and falls back to the aim pose when no ready clip is assigned.
    /// </summary>
    public void BeReadyToAttack()
    {
        readyFire = false;
		if(muzzleFlash)
			muzzleFlash.SetActive (false);
		if (fireReadyAnim)
			animation.Play (fireReadyAnim.name, PlayMode.StopAll);
		else
			animation.Play (aimStandingAnim.name, PlayMode.StopAll);
    }

	public void allowGunFireTrue ()
	{
		allowGunFire = true;
	}
        }

/*
 * Drives an enemy that chases a target with a NavMeshAgent, stops at attack range, turns to face
 * it, and fires when a raycast toward the player's transform hits something tagged "soldier".
 * Start and OnEnable both send the agent to the target, using attackDist as the stopping distance.
 * Start also applies the stored upgrades and sets up animation layers, wrap modes and speeds. Each
 * frame, Update takes the moving or the static path: a clear line of sight starts Attack and
 * subtracts takeHealth from health.s, and a blocked one calls BeReadyToAttack. Update, Attack and
 * BeReadyToAttack share readyFire, and allowGunFire limits how often the shot sound plays.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RobotAI : MonoBehaviour {

	private Vector3 targetDir; 
	public NavMeshAgent navAgent;
	public GameObject target;
	public AnimationClip runAnim;
	public AnimationClip attackAnim, fireReadyAnim, DeathAnim; 
	public AnimationClip idleAnim;
	public AnimationClip aimStandingAnim; 
	public float runningStartingDistance = 50; 
	public float attackDist = 20;
	public float runningSpeed = 5;
	/// <summary>
	/// Set true by Attack and cleared by BeReadyToAttack or on leaving attack range; it only gates
	/// the fire-ready animation, and the raycast below it runs every frame regardless.
	/// </summary>
	private bool readyFire = false; 
	public bool isMovingEnemy, isStaticEnemy; 
	public GameObject muzzleFlash; 
	
	public AudioClip gunFire;
	public bool allowGunFire = false;
	
	public float rayCastHeightY = 0.3f;
	
	public Transform targetPlayer;
	
	/// <summary>
	/// Subtracted from health.s on every frame the player is seen; Start halves it with the armour
	/// upgrade, so 1 becomes 0.5.
	/// </summary>
	public float takeHealth = 1;
	
	public GameObject heroOnscreenBlood;
	
	public float repeatFireSoundTimer = 1f;

	public void Start () 
	{
		// The flags are stored as the string "True"; night vision shrinks the detection range, so
		// the default 50 becomes about 38.5.
		if(PlayerPrefs.GetString("isArmourUpgraded") == "True") takeHealth /= 2;
		if(PlayerPrefs.GetString("isNightVision") == "True") runningStartingDistance /= 1.3f;
		
		// Sight checks aim at targetPlayer, while chasing and facing use target.
		targetPlayer = GameObject.Find("soldier3rdPerson").transform;
		
		allowGunFire = true;
		
		navAgent = (NavMeshAgent) this.gameObject.GetComponent(typeof(NavMeshAgent));
		// PlayMode.StopSameLayer stops only clips on the same layer, so run, attack and fire-ready
		// on layers 1 to 3 do not cut each other off.
		this.animation[runAnim.name].layer = 1; 
		this.animation[attackAnim.name].layer = 2; 
	if(fireReadyAnim)
	{
		this.animation[fireReadyAnim.name].layer = 3; 
		this.animation[fireReadyAnim.name].speed = 0.6f;
		this.animation[fireReadyAnim.name].wrapMode = WrapMode.Once;
		}
		this.animation[runAnim.name].wrapMode = WrapMode.Loop;
		this.animation[attackAnim.name].wrapMode = WrapMode.Loop;
		this.animation[idleAnim.name].wrapMode = WrapMode.Loop; 
		// Speed 0 freezes aimStandingAnim on one frame, which BeReadyToAttack uses as a still
		// aiming pose.
		this.animation[aimStandingAnim.name].speed = 0f;
		this.animation[attackAnim.name].speed = .7f;
	
		if(navAgent && isMovingEnemy)
		{
    		navAgent.destination = target.transform.position; 
    		// The agent halts at the same distance where Update switches from chasing to
    		// attacking.
    		navAgent.stoppingDistance = attackDist;
    		navAgent.speed = runningSpeed; 
		}	
	}
	
	
	public void OnEnable()
	{
		// OnEnable can run before Start, so the agent is fetched here as well; it runs again each
		// time this component is re-enabled.
		navAgent = (NavMeshAgent) this.gameObject.GetComponent(typeof(NavMeshAgent));
		
		if(navAgent && isMovingEnemy)
		{
    		navAgent.destination = target.transform.position; 
    		navAgent.stoppingDistance = attackDist;
    		navAgent.speed = runningSpeed; 
		}
	}	
	
	public void Update ()
	{
		if(isMovingEnemy)
		{
		// Outside runningStartingDistance a moving enemy does nothing this frame.
		if(Vector3.Distance(target.transform.position, transform.position) < runningStartingDistance)
		{
		if(navAgent.hasPath)
		{
		if(Vector3.Distance(target.transform.position, transform.position) < attackDist)
		{
			navAgent.Stop(true);
			// Factor deltaTime*9 turns part of the way each frame; the next line clears pitch and
			// roll so only yaw changes.
			transform.rotation = Quaternion.Slerp(transform.rotation,
			Quaternion.LookRotation(target.transform.position-transform.position), Time.deltaTime * 9);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			
			
			if(!readyFire)
				if(fireReadyAnim)
			{
					if(!this.animation.IsPlaying(runAnim.name))
				this.animation.Play(fireReadyAnim.name, PlayMode.StopSameLayer);
				}
				
				targetDir = targetPlayer.position - transform.position ;
				
				// see if enemy can see player
				RaycastHit  hit;
 			
				// Cast from rayCastHeightY above the pivot; the first collider hit decides whether
				// the player is visible.
				if (Physics.Raycast(transform.position + new Vector3(0,rayCastHeightY,0), targetDir, out hit)) {
				
				Vector3 direction = hit.point - transform.position;
				
				Vector3 reflectionDirection = Vector3.Reflect(direction, hit.normal);
				
				Debug.DrawLine (transform.position + new Vector3(0,rayCastHeightY,0), hit.point, Color.red);
					
				Debug.DrawRay (hit.point, reflectionDirection, Color.green);
				
				
				// The root's tag is checked, so any child collider of the player counts, unlike
				// the static check, which tests the hit collider's own tag.
				if (hit.collider.gameObject.transform.root.gameObject.tag == "soldier") 
					{
						// This runs every frame the player is seen, so a new Attack coroutine
						// starts each frame.
						StartCoroutine(Attack());
						if(heroOnscreenBlood) heroOnscreenBlood.SetActive (true);
						// Damage is applied per frame, not per shot, and is skipped while
						// GUIController.gotTarget is set or the time scale is 0.5 or lower.
						if(!GUIController.gotTarget)
						{	if(Time.timeScale > .5f) health.s -= takeHealth;}
					}
				else
					BeReadyToAttack();
				}
				
			}
			
			else
			{
			// In detection range but beyond attack range: re-target, clear the fire state, run and
			// resume the agent.
			navAgent.destination = target.transform.position; 
			readyFire = false;
			this.animation.Play(runAnim.name, PlayMode.StopSameLayer); 
			navAgent.Resume(); 
			}
			
			}//hasPath
			
			else 
			{
				// With no path, the agent stops and BackToPatrol later hides the muzzle flash.
				navAgent.Stop(true); 
				if(fireReadyAnim) this.animation.Play(fireReadyAnim.name, PlayMode.StopSameLayer); 
				StartCoroutine(BackToPatrol());
			}
			
			}
			
			
		
		} //IS MOVING ENEMY
		
		else if(isStaticEnemy)
		{
			
		{
			{
			transform.rotation = Quaternion.Slerp(transform.rotation,
			Quaternion.LookRotation(target.transform.position-transform.position), Time.deltaTime * 9);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
			
			
			if(!readyFire)
				if(fireReadyAnim)
			{
				this.animation.Play(fireReadyAnim.name, PlayMode.StopSameLayer);
				}
				
				// A static enemy stays in place, so its agent is stopped every frame.
				navAgent.Stop(true);
				
				targetDir = targetPlayer.position - transform.position ;
				
				// see if enemy can see player
				RaycastHit  hit;
 			
				if (Physics.Raycast(transform.position + new Vector3(0,rayCastHeightY,0), targetDir, out hit)) {
				
				Vector3 direction = hit.point - transform.position;
				
				Vector3 reflectionDirection = Vector3.Reflect(direction, hit.normal);
				
				Debug.DrawLine (transform.position + new Vector3(0,rayCastHeightY,0), hit.point, Color.red);
					
				Debug.DrawRay (hit.point, reflectionDirection, Color.green);
				
				if (hit.collider.tag == "soldier") 
					{
						StartCoroutine(Attack());
						if(heroOnscreenBlood) heroOnscreenBlood.SetActive (true);
						if(!GUIController.gotTarget)
						{	if(Time.timeScale > .5f) health.s -= takeHealth;}
					}
				else
					BeReadyToAttack();
				}
				
			}
			
			
			
		} 
		
		
			
		
		} //IS STATIC ENEMY
		
	
	}
	
	
	
	
	
	
	
	
	public IEnumerator Attack()
	{
		readyFire = true; 
		
		yield return new WaitForSeconds(0.5f);
		
		// BeReadyToAttack clears readyFire, so losing sight within 0.5 s cancels the attack.
		if(!readyFire) yield break;
		// Once shown, the muzzle flash stays on until BeReadyToAttack or BackToPatrol hides it.
		this.animation.Play(attackAnim.name, PlayMode.StopSameLayer);
		
		if(muzzleFlash) 
 	muzzleFlash.SetActive(true); 
		
		if(gunFire && allowGunFire)
		{
			allowGunFire = false;
			// The sound plays at most once per repeatFireSoundTimer, e.g. once per second at the
			// default.
			Invoke("allowGunFireTrue", repeatFireSoundTimer);
			
			
		if(PlayerPrefs.GetString("SoundOn") == "True") audio.PlayOneShot(gunFire, 2f);
		}
	}
	
	
	public IEnumerator BackToPatrol()
	{
		// This only hides the flash after 5 seconds; it does not move the agent.
		yield return new WaitForSeconds(5);
		
		if(muzzleFlash) 
 		muzzleFlash.SetActive(false); 
	}
	
	
	public void BeReadyToAttack()
	{
		readyFire = false;
		if(muzzleFlash) 
 		muzzleFlash.SetActive(false); 
 		// Without a fire-ready clip, the enemy falls back to the frozen aiming pose.
 		if(fireReadyAnim)
		this.animation.Play(fireReadyAnim.name, PlayMode.StopSameLayer);
 		else
		this.animation.Play(aimStandingAnim.name, PlayMode.StopSameLayer);
		
	}
	
	public void allowGunFireTrue(){ allowGunFire = true;}
}

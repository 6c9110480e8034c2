/*
 * Drives an enemy tank through three states. After Init it is lifted 2 units, and a second later
 * it picks up its target, engine and weapon and starts normal run. RunThread polls every half
 * second until the player is within a random attack radius, then attacks. While attacking, Update
 * turns the turrets toward the player for attactTime seconds. The tank switches to fast run once
 * it falls behind the player along z or the player wins. A collision with the player kills the
 * tank only while the player's normal car is inactive.
 */
using UnityEngine;
using System.Collections;

public class TankAIController: EnemyController {
	
	private GroundEnemyEngine vehicle;
	public GameObject[] turretObjects;
	public GameObject[] turretWeaponObjects;
	private float attackStartTime;
	public float attactTime = 2f;
	
	// Use this for initialization
	public void Start () {
		
	}
	
	public override void Reset () {
		base.Reset();
		TrashMan.despawn(rootObject);
	}
	
	public override void Init () {
		base.Init();
		// Adds 2 to the current local height rather than setting a fixed height.
		transform.localPosition += new Vector3(0,2f,0);
		StartCoroutine(LateInit());
	}
	
	IEnumerator LateInit() {
		yield return new WaitForSeconds(1f);
		// The target and components are assigned only after the one-second delay.
		target = GameManager.Instance.player;
		vehicle = GetComponent<GroundEnemyEngine>();
		if(vehicle==null)
			Debug.Log("eo thay object");
		weapon = GetComponentInChildren<WeaponSystem>();
		OnNormalRun();
	}
	
	public override void OnAttack() {
		weapon.Fire();
		vehicle.IsNormalRun = false;
		vehicle.IsFastRun = false;
		vehicle.IsAttactRun = true;
		enemyState = EnemyState.ATTACK;
		
		attackStartTime = Time.time;
	}
	
	public override void OnFastRun(){
		// GameManager.GameOver can call this before LateInit has assigned weapon and vehicle,
		// hence the null checks.
		if(weapon!=null) {
			weapon.Cancel();
		}
		if(vehicle != null)
		{
			vehicle.IsNormalRun = false;
			vehicle.IsFastRun = true;
			vehicle.IsAttactRun = false;
		}
		enemyState = EnemyState.FASTRUN;
	}
	
	public override void OnNormalRun()
	{
		weapon.Cancel();
		vehicle.IsNormalRun = true;
		vehicle.IsFastRun = false;
		vehicle.IsAttactRun = false;
		enemyState = EnemyState.NORMALRUN;
		StartCoroutine(RunThread());
	}
	
	public IEnumerator RunThread() {
		// The radius is drawn once per RunThread run; with a minimum of 20 and a maximum of 40 it
		// might be 31.
		float attackRadius = Random.Range(AttactRadiusMin,AttactRadiusMax);
		while(APIConsts.gamestatus == (int)GameState.RUN && enemyState == EnemyState.NORMALRUN) {
			yield return new WaitForSeconds(0.5f);
			if(Vector3.Distance(transform.position,GameManager.Instance.player.ActiveTransform.position) < attackRadius) {
				enemyState = EnemyState.ATTACK;//Change to Attack State
			}
		}
		// Attack starts only if the loop ended because the player came within range, not because
		// gamestatus left RUN.
		if(enemyState == EnemyState.ATTACK) {
			OnAttack();
		}
		
		bool FacetoPlayer = true;
		//Mode 2: Attack
		while(APIConsts.gamestatus == (int)GameState.RUN && enemyState == EnemyState.ATTACK) {
			yield return new WaitForSeconds(0.5f);
			// Once the tank's z falls below the player's, the flag stays false for the rest of
			// this attack.
			if(transform.position.z < target.ActiveTransform.position.z) {
				FacetoPlayer = false;    
			}
			if(FacetoPlayer == false || APIConsts.gamestatus == (int)GameState.PLAYER_WIN) {//Player over
				// Setting FASTRUN ends the attack loop on its next check.
				OnFastRun();//Change to FastRun mode
			}
		}
	}
	
	public override void StopAllThread() {
		StopAllCoroutines();
	}
	
	void OnCollisionEnter(Collision other) {
		try {
			if(other.gameObject.layer == LayerMask.NameToLayer("Player") && !IsDeath) {
				// The tank dies only while the player's normal car object is inactive.
				if(GameManager.Instance.player.objNormalCar.activeSelf == false) {
					Death();
				}
			}	
		}catch(System.Exception ex) {
			Debug.LogError(ex.Message);
		}
		
	}
	
	void Update() {
		if(enemyState == EnemyState.ATTACK) {
			// Turrets track the player only during the first attactTime seconds after OnAttack, 2
			// s by default.
			if(Time.time - attackStartTime <attactTime ) {
				foreach(GameObject turret in turretObjects) {
					// The aim point keeps the turret's own height, so the turret only turns about
					// the vertical axis.
					Vector3 aimPoint = new Vector3(target.ActiveTransform.position.x,turret.transform.position.y,target.ActiveTransform.position.z);
					turret.transform.rotation = Quaternion.LookRotation(aimPoint - turret.transform.position);
				}
				foreach(GameObject turret in turretWeaponObjects) {
					// Weapon parts aim straight at the player in 3D, pitch included.
					turret.transform.LookAt(GameManager.Instance.player.ActiveTransform);
				}
			}
		}
	}
}

/*
 * Drives an enemy plane that flies along world -z at a speed chosen by its run flags. Init sets
 * itself as rootObject and the player as target, and one second later it gets its weapon and
 * starts normal run. RunThread works like the tank's: it waits for the player to come within a
 * random radius, attacks, then switches to fast run once the plane is behind the player or the
 * player wins. During an attack the plane fires, faces a point ahead of the player, and keeps
 * turning toward the player for AttactFollowInSeconds. Collisions crash it on the ground, or hurt
 * or kill it against the player.
 */
using UnityEngine;
using System.Collections;

public class WW2Controller: EnemyController {
	public float NormalRunSpeed;
	public float FastRunSpeed;
	public float AttackRunSpeed;
	
	/// <summary>
	/// Seconds after OnAttack during which Update keeps turning the plane toward the target.
	/// </summary>
	public float AttactFollowInSeconds = 1f;

	bool IsNormalRun;
	bool IsAttackRun;
	bool IsFastRun;
	/// <summary>
	/// Added to the player's position when attacking, so with (0, 0, 20) the plane first faces a
	/// point 20 units ahead of the player along +z.
	/// </summary>
	public Vector3 offset = new Vector3(0, 0, 20);
	public AudioSource engine;
	public AudioSource explosion;
	
	private float attackStartTime;
	private bool IsGroundExplosion;
	
	//Overcall Init function
	public override void Init() {
		base.Init();
		IsGroundExplosion = false;
		// rootObject is the plane itself.
		rootObject = gameObject;
		StartCoroutine(LateInit());
		// The target is set at once, while the weapon waits one second in LateInit.
		target = GameManager.Instance.player;
	}
	
	IEnumerator LateInit() {
		yield return new WaitForSeconds(1f);
		weapon = GetComponentInChildren<WeaponSystem>();
		OnNormalRun();
	}
	
	// Update is called once per frame
	void Update () {
		//Fast Run status
		float speed = 0;
		// Before OnNormalRun sets a flag, all three are false and the else branch applies
		// AttackRunSpeed.
		if(IsNormalRun) {
			speed = NormalRunSpeed;
		}else if(IsFastRun) {
			speed = FastRunSpeed;
		}else {
			speed = AttackRunSpeed;
		}
		// In Space.World the plane always moves along world -z; LookAt only
		// changes its facing, not its path.
		transform.Translate((-Vector3.forward)*Time.deltaTime * speed, Space.World);
		//Check looking to character
		if(IsAttackRun) {
			// With the default of 1, the plane faces the target for one second after OnAttack.
			if(Time.time - attackStartTime < AttactFollowInSeconds) {
				transform.LookAt(target.ActiveTransform.position);
			}
		}
		
	}

	public override void OnNormalRun () {
		// Any exception is logged instead of passed to the caller.
		try {
			engine.Play();
			IsNormalRun = true;
			IsFastRun = false;
			IsAttackRun = false;
			StartCoroutine(RunThread());
		}catch(System.Exception ex) {
			Debug.LogError(ex.Message);
		}
	}

	public override void OnAttack () {
		try {
			attackStartTime = Time.time;
			transform.LookAt(target.ActiveTransform.position + offset);
			weapon.Fire();
			IsNormalRun = false;
			IsFastRun = false;
			IsAttackRun = true;
		}catch(System.Exception ex) {
			Debug.LogError(ex.Message);
		}
	}

	public override void OnFastRun () {
		try {
			weapon.Cancel();
			IsNormalRun = false;
			IsFastRun = true;
			IsAttackRun = false;
		}catch(System.Exception ex) {
			Debug.Log(ex.Message);
		}
	}

	IEnumerator RunThread() {
		float attackRadius = Random.Range(AttactRadiusMin,AttactRadiusMax);
		// Loops only while enemyState is NORMALRUN; the radius is drawn once per run.
		while(APIConsts.gamestatus == (int)GameState.RUN && enemyState == EnemyState.NORMALRUN) {
			yield return new WaitForSeconds(0.5f);
			if(Vector3.Distance(transform.position,GameManager.Instance.player.ActiveTransform.position) < attackRadius) {
				enemyState = EnemyState.ATTACK;//Change to Attack State
			}
		}
		if(enemyState == EnemyState.ATTACK) {
			// Only reached when the player came within range, not when gamestatus left RUN.
			OnAttack();
		}
		
		bool FacetoPlayer = true;
		//Mode 2: Attack
		while(APIConsts.gamestatus == (int)GameState.RUN && enemyState == EnemyState.ATTACK) {
			yield return new WaitForSeconds(0.5f);
			// Once the plane's z falls below the player's, it stays flagged as past the player.
			if(transform.position.z < target.ActiveTransform.position.z) {
				FacetoPlayer = false;    
			}
			if(FacetoPlayer == false || APIConsts.gamestatus == (int)GameState.PLAYER_WIN) {//Player over
				OnFastRun();//Change to FastRun mode
			}
		}
	}
	
	void OnCollisionEnter(Collision other) {
		try {
			// IsGroundExplosion makes the crash effects run only once, even if the plane touches the
			// ground again, and a plane already shot down does not die again.
			if(other.gameObject.layer == LayerMask.NameToLayer("Ground") && !IsGroundExplosion) {
				if(!IsDeath)
					Death();
				// The engine sound stops and the explosion and crash particles play at the impact
				// point.
				engine.Stop();
				explosion.Play();
				GameHelper.Instance.ParticleManager.CloneDeathEffect(transform.position,"Particle",1,5f);
				GameHelper.Instance.ParticleManager.CloneGroundEffect(transform.position);
				IsGroundExplosion = true;
			}else if(other.gameObject.layer == LayerMask.NameToLayer("Player") && !IsDeath) {
					
					// Against the player the plane dies only while the player's normal car is
					// inactive; otherwise it survives and only leaves an effect.
					if(GameManager.Instance.player.objNormalCar.activeSelf == false) {
						Death();
					}else {
						if(IsSuicide) {
							// The damage is sent negated up the player's hierarchy, and
							// DontRequireReceiver keeps a missing handler from raising an error.
							other.gameObject.SendMessageUpwards("ChangeHealth", -SuicideDamage, SendMessageOptions.DontRequireReceiver);
						}
						GameHelper.Instance.ParticleManager.CloneDeathEffect(other.transform.position,"Particle",1,5f);
					}					
			}	
		}catch(System.Exception ex) {
			Debug.LogError(ex.Message);
		}	
	}
	
	public override void Death() {
		base.Death();
		// The weapon is cancelled after the base death handling has run.
		weapon.Cancel();
	}
}

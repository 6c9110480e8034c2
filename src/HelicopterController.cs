/*
 * Flies a helicopter enemy toward world -z and spins its rotors, switching between normal, attack
 * and fast speeds through three private flags. Init takes the player as target at once; a second
 * later LateInit finds the weapon and starts normal run. RunThread then polls every half second:
 * it attacks inside a random radius and switches to fast speed once the player is ahead on z or
 * has won. A suicide helicopter stops flying straight after SuicideDelay and heads for a point
 * near where the player was when the attack began, and a ground hit plays the crash effects once.
 */
using UnityEngine;
using System.Collections;
using System;
public class HelicopterController : EnemyController
{
    public GameObject mainRoto;
    public GameObject tailRoto;
    public Space mainRotorRotate = Space.Self;
    public Space tailRotorRotate = Space.Self;
    /// <summary>
    /// Rotors spin only while this is set and the helicopter is not dead.
    /// </summary>
    public bool IsFansRotating;
    public float NormalRunSpeed;
    public float FastRunSpeed;
    public float AttackRunSpeed;
    public bool IsAlwayFollowTarget = true;
    /// <summary>
    /// Seconds after an attack starts during which it faces the offset point, used when full
    /// following is off.
    /// </summary>
    public float AttactFollowInSeconds = 1f;
    /// <summary>
    /// Added to the player's position for the suicide target and for the look at attack time; the
    /// default is 20 units along +z.
    /// </summary>
    public Vector3 offset = new Vector3(0, 0, 20);
    // Fans State
    private bool IsNormalRun;
    private bool IsAttackRun;
    private bool IsFastRun;
    private float fanSpeed;
    public AudioSource engine;
    public AudioSource explosion;
    private float attackStartTime;
    private bool IsGoingToDie;
    private Vector3 DeathTargetPos;
    private bool IsGroundExplosion;
    public override void Init()
    {
        base.Init();      
        IsGroundExplosion = false;
        rootObject = this.gameObject;
        StartCoroutine(LateInit());
        target = GameManager.Instance.player;       
    }

    private IEnumerator LateInit()
    {
        yield return new WaitForSeconds(1);
        weapon = this.GetComponentInChildren<WeaponSystem>();
        OnNormalRun();
    }

    void Update()
    {
        // The flags choose the speed: normal first, then fast, and attack speed when neither is
        // set.
        float speed = 0f;
        if (IsNormalRun)
        {
            speed = NormalRunSpeed;
        }
        else if (IsFastRun)
        {
            speed = FastRunSpeed;
        }
        else
        {
            speed = AttackRunSpeed;
        }

        if (IsFansRotating&&!IsDeath)
        {
            // Rotor spin is per frame, not scaled by frame time: the main rotor turns speed
            // radians and the tail rotor 100 times that, so speed 0.1 gives about 5.7° and 573°
            // per frame.
            fanSpeed = speed;
            mainRoto.transform.Rotate(Vector3.up, fanSpeed * Mathf.Rad2Deg, mainRotorRotate);
            tailRoto.transform.Rotate(Vector3.right, fanSpeed * 100 * Mathf.Rad2Deg, tailRotorRotate);
        }

        if (!IsGoingToDie)
        {
            transform.Translate(-Vector3.forward * Time.deltaTime * speed, Space.World);
        }
        else
        {
            // After the suicide delay, straight flight gives way to moving toward DeathTargetPos
            // at FastRunSpeed, stopping on arrival.
            this.transform.position = Vector3.MoveTowards(this.transform.position, DeathTargetPos, FastRunSpeed * Time.deltaTime);
        }

        // While attacking with IsAlwayFollowTarget, it keeps facing the player; otherwise it faces
        // the player plus offset only during the AttactFollowInSeconds window measured from
        // attackStartTime.
        if (IsAttackRun && IsAlwayFollowTarget)
        {
            this.transform.LookAt(target.ActiveTransform.position);
        }
        else if (Time.time - attackStartTime < AttactFollowInSeconds)
        {                    
            this.transform.LookAt(target.ActiveTransform.position + offset);
        }
    }

    public override void OnNormalRun()
    {
        try
        {
            engine.Play();
            IsNormalRun = true;
            IsFastRun  = false;
            IsAttackRun = false;
            // RunThread polls only while enemyState is NORMALRUN, and this method does not set
            // enemyState.
            StartCoroutine(RunThread());
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override void OnAttack()
	{
		try
		{
            weapon.Fire();      
			IsNormalRun = false;
			IsFastRun = false;
			IsAttackRun = true;
            attackStartTime = Time.time;
            this.transform.LookAt(target.ActiveTransform.position+offset);
            // The countdown starts here, and the target point is fixed now rather than when the
            // delay ends.
            if (IsSuicide)
            {
                StartCoroutine(OnGoingToDie());
            }
        }
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}

    public override void OnFastRun()
    {
        try
        {
            weapon.Cancel();
            IsNormalRun = false;
            IsFastRun = true;
            IsAttackRun = false;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    private IEnumerator OnGoingToDie()
    {
        DeathTargetPos = target.ActiveTransform.position+offset;
        yield return new WaitForSeconds(SuicideDelay);
        IsGoingToDie = true;
    }
    
    private IEnumerator RunThread()
    {        
        // The radius is drawn once per RunThread from AttactRadiusMin to AttactRadiusMax.
        float attackRadius = UnityEngine.Random.Range(AttactRadiusMin, AttactRadiusMax);
        while (APIConsts.gamestatus == (int)GameState.RUN && EnemyState.NORMALRUN == enemyState)
        {
            yield return new WaitForSeconds(0.5f);            
            if (Vector3.Distance(this.transform.position, GameManager.Instance.player.ActiveTransform.position) < attackRadius)
            {
                enemyState = EnemyState.ATTACK;
            }
        }

        if (enemyState == EnemyState.ATTACK)
        {
            OnAttack();
        }
    
        bool FacetoPlayer = true;
        while (APIConsts.gamestatus == (int)GameState.RUN && EnemyState.ATTACK == enemyState)
        {
            yield return new WaitForSeconds(.5f);
            
            if (this.transform.position.z < target.ActiveTransform.position.z)
            {
                FacetoPlayer = false;
            }
            // OnFastRun does not change enemyState, so once triggered this loop keeps calling it
            // every half second until gamestatus leaves RUN.
            if (!FacetoPlayer || APIConsts.gamestatus == (int)GameState.PLAYER_WIN)
            {                
                OnFastRun(); ;
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        try
        {
            // IsGroundExplosion makes the ground crash effects play only once; a helicopter already
            // shot down does not die again.
            if (other.gameObject.layer == LayerMask.NameToLayer("Ground") && !IsGroundExplosion)
            {
                // Death runs only if the helicopter was still alive, while the engine stop, the
                // explosion sound and the effects play in either case.
                if (!IsDeath)
                    Death();
                engine.Stop();
                explosion.Play();
                GameHelper.Instance.ParticleManager.CloneDeathEffect(this.transform.position, "Particle",
                			1, 5f, null);
                GameHelper.Instance.ParticleManager.CloneGroundEffect(this.transform.position);
                IsGroundExplosion = true;
            }
            else if (other.gameObject.layer == LayerMask.NameToLayer("Player") && !IsDeath)
            {
                // 先判斷 外形 是 車 還是空中戰機
                if (!GameManager.Instance.player.objNormalCar.activeSelf)
                {
                    Death();
                }
                else
                {
                    // With the normal car shown, only suicide helicopters deal SuicideDamage, sent
                    // up the player's hierarchy as ChangeHealth. A death effect is cloned at the
                    // player either way, and this helicopter stays alive.
                    if (IsSuicide)
                    {
                        other.gameObject.SendMessageUpwards("ChangeHealth", -SuicideDamage, SendMessageOptions.DontRequireReceiver);
                    }
                    GameHelper.Instance.ParticleManager.CloneDeathEffect(other.transform.position, "Particle",
                    			1, 5f, null);
                }

            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// After the base death handling, this also stops the weapon if LateInit found one.
    /// </summary>
    public override void Death()
    {
        base.Death();
        if (weapon!=null)
        {
            weapon.Cancel();
        }
    }
}

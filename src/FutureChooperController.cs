/*
 * Drives one ground enemy through normal run, attack and fast run by setting the three run flags
 * on its GroundEnemyEngine. Init schedules LateInit, which after one second finds the player,
 * weapon and engine and enters normal run. RunThread then polls every half second: it switches to
 * attack inside a random radius, and to fast run once the player is ahead on z or the player has
 * won. Touching the player either destroys this enemy, or costs the player 500 health and sends
 * this enemy off at fast speed, depending on whether the player's normal car object is active.
 */
using UnityEngine;
using System.Collections;
using System;
public class FutureChooperController : EnemyController
{    
    private GroundEnemyEngine vehicle;
    public GameObject FireParticle;
    public override void Init()
    {
        base.Init();      
        rootObject = this.gameObject;
        StartCoroutine(LateInit());
    }

    private IEnumerator LateInit()
    {
        yield return new WaitForSeconds(1);
        // target is only set here, one second after Init, and RunThread reads it only after that.
        target = GameManager.Instance.player;
        weapon = this.GetComponentInChildren<WeaponSystem>();
        vehicle = this.GetComponent<GroundEnemyEngine>();   
        FireParticle.SetActive(false);     
        OnNormalRun();
    }
    public IEnumerator RunThread()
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
        // The first loop also ends when RUN ends; only the attack state leads to OnAttack.
        if (enemyState == EnemyState.ATTACK)
        {
            OnAttack();
        }

        // Once the player is ahead on z the flag stays false, so the next half-second check calls
        // OnFastRun, which changes enemyState and ends this loop.
        bool FacetoPlayer = true;
        while (APIConsts.gamestatus == (int)GameState.RUN && EnemyState.ATTACK == enemyState)
        {
            yield return new WaitForSeconds(.5f);
            if (this.transform.position.z<target.ActiveTransform.position.z)
            {
                FacetoPlayer = false;                
            }
            if (!FacetoPlayer || APIConsts.gamestatus == (int)GameState.PLAYER_WIN)
            {
                OnFastRun();
            }
        }
    }

    public override void OnNormalRun()
    {
        try
		{
            // weapon and vehicle must be set by LateInit; before that the exception is only logged
            // and enemyState is not changed.
            weapon.Cancel();
			vehicle.IsNormalRun = true;
			vehicle.IsFastRun = false;
			vehicle.IsAttactRun = false;
            enemyState = EnemyState.NORMALRUN;
            FireParticle.SetActive(false);
            // Every call starts another RunThread, which polls only while the state is NORMALRUN.
            StartCoroutine(RunThread());
        }
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
    }

    /// <summary>
    /// The null checks let this run before LateInit, and enemyState is set either way, which ends
    /// the attack loop in RunThread.
    /// </summary>
    public override void OnFastRun()
    {
        try
        {
            if (weapon != null)
            {
                weapon.Cancel();

            }
            if (vehicle != null)
            {
                vehicle.IsNormalRun = false;
                vehicle.IsFastRun = true;
                vehicle.IsAttactRun = false;
            }
            enemyState = EnemyState.FASTRUN;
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
            FireParticle.SetActive(true); 
            weapon.Fire();
            vehicle.IsNormalRun = false;
            vehicle.IsFastRun = false;
            vehicle.IsAttactRun = true;
            enemyState = EnemyState.ATTACK;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Puts the engine back into normal-run flags and hides the fire effect; enemyState is not set
    /// here.
    /// </summary>
    public override void Reset()
    {
        try
        {
            base.Reset();
            if (weapon != null)
            {
                weapon.Cancel();                
            }
            if (vehicle!=null)
            {
                vehicle.IsNormalRun = true;
                vehicle.IsFastRun = false;
                vehicle.IsAttactRun = false;
            }
            FireParticle.SetActive(false);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        try
        {
            if (other.gameObject.tag == "Player" && !IsDeath)
            {
                // 先判斷 外形 是 車 還是空中戰機                
                Debug.Log(this.name + " Hit to player");
                // With the normal car hidden, this enemy dies; with it shown, the player loses 500
                // health, an explosion is cloned here, and this enemy speeds away alive.
                if (!GameManager.Instance.player.objNormalCar.activeSelf)
                {                   
                    Utils.PlaySound(GameConst.GameSound.Explosion_01, this.transform.position);
                    Death();
                }
                else
                {
                    Utils.PlaySound(GameConst.GameSound.Explosion_01, this.transform.position);
                    GameManager.Instance.player.ChangeHealth(-500);
                    GameHelper.Instance.ParticleManager.CloneExplosion(this.transform.position, "Particle", 1, 180, this.gameObject);
                    OnFastRun();
                }

            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
}

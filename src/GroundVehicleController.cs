/*
 * Drives a ground vehicle enemy through normal run, attack and fast run by setting the flags of
 * its GroundEnemyEngine. LateInit, one second after Init, finds the weapon, engine and player and
 * enters normal run. RunThread then polls every half second: it attacks inside a random radius and
 * speeds off once the player is ahead on z or has won. While attacking, Update turns the gun
 * models and weapon aim points toward the player for FollowTargetTime seconds after the attack
 * began, or for as long as the attack lasts when IsAlwayFollowTarget is set.
 */
using UnityEngine;
using System.Collections;
using System;

public class GroundVehicleController : EnemyController
{
    private GroundEnemyEngine vehicle;
    public GameObject[] gunModels;
    public GameObject[] weaponFollowTarget;
    /// <summary>
    /// Time.time when OnAttack ran; Update measures the follow window from it.
    /// </summary>
    private float attackStartTime;
    public float FollowTargetTime = 2.0f;
    public bool IsAlwayFollowTarget = false;
    public override void Init()
    {
        base.Init();
        rootObject = this.gameObject;
        StartCoroutine(LateInit());
    }

    private IEnumerator LateInit()
    {
        yield return new WaitForSeconds(1);
        weapon = this.GetComponentInChildren<WeaponSystem>();
        vehicle = this.GetComponent<GroundEnemyEngine>();
        target = GameManager.Instance.player;
        OnNormalRun();
    }

    public void Update()
    {
        if (enemyState == EnemyState.ATTACK)
        {
            // Without gun models, the weaponFollowTarget objects are not turned either.
            if (gunModels != null && gunModels.Length > 0)
            {
                // With FollowTargetTime 2 and an attack at t=10, tracking lasts until t=12.
                if (IsAlwayFollowTarget || (Time.time - attackStartTime < FollowTargetTime))
                {
                    foreach (GameObject gun in gunModels)
                    {
                        // The gun target keeps the gun's own height, so guns turn only around the
                        // vertical axis, while weaponFollowTarget objects aim straight at the
                        // player, height included.
                        Vector3 dest = new Vector3(target.ActiveTransform.position.x, gun.transform.position.y, target.ActiveTransform.position.z);
                        Quaternion rotation = Quaternion.LookRotation(dest - gun.transform.position);
                        gun.transform.rotation = rotation;
                    }
                    foreach (GameObject wpFollowTarget in weaponFollowTarget)
                    {
                        wpFollowTarget.transform.LookAt(target.ActiveTransform.position);
                    }
                }
            }
        }
    }

    public IEnumerator RunThread()
    {
        float attackRadius = UnityEngine.Random.Range(AttactRadiusMin, AttactRadiusMax);
        while (APIConsts.gamestatus == (int)GameState.RUN && EnemyState.NORMALRUN == enemyState)
        {
            yield return new WaitForSeconds(0.5f);            
            Collider[] colliders = Physics.OverlapSphere(this.transform.position, attackRadius);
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
        // Once the player is ahead on z, OnFastRun sets FASTRUN and this loop ends at its next
        // check.
        while (APIConsts.gamestatus == (int)GameState.RUN && EnemyState.ATTACK == enemyState)
        {
            yield return new WaitForSeconds(.5f);
            if (this.transform.position.z < target.ActiveTransform.position.z)
            {
                FacetoPlayer = false;
            }
            if (!FacetoPlayer || APIConsts.gamestatus == (int)GameState.PLAYER_WIN)
            {
                OnFastRun(); ;
            }
        }
    }

    public override void OnNormalRun()
    {
        try
		{
            // weapon and vehicle must already be set by LateInit; otherwise the exception is only
            // logged and enemyState stays as it was.
            weapon.Cancel();
			vehicle.IsNormalRun = true;
			vehicle.IsFastRun = false;
			vehicle.IsAttactRun = false;
			enemyState = EnemyState.NORMALRUN;
            StartCoroutine(RunThread());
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
            // There are no null checks here, so a call before LateInit only logs the exception and
            // leaves enemyState unchanged.
            weapon.Cancel();
			vehicle.IsNormalRun = false;
			vehicle.IsFastRun = true;
			vehicle.IsAttactRun = false;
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
            weapon.Fire();
            vehicle.IsNormalRun = false;
            vehicle.IsFastRun = false;
            vehicle.IsAttactRun = true;
            enemyState = EnemyState.ATTACK;
            attackStartTime = Time.time;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    public override void Reset()
    {
        try
        {
            base.Reset();
            weapon.Cancel();
            vehicle.IsNormalRun = true;
            vehicle.IsFastRun = false;
            vehicle.IsAttactRun = false;
            // Clearing attackStartTime means the next follow window is measured only from the next
            // OnAttack.
            attackStartTime = 0;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// The player is matched by layer; touching the player kills this enemy only while the normal
    /// car object is hidden, and otherwise nothing happens.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        try
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("Player") && !IsDeath)
            {
                if (!GameManager.Instance.player.objNormalCar.activeSelf)
                {
                    Death();
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
}

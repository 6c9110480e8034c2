/*
 * Runs a traffic vehicle as an enemy by setting the run flags on its GroundEnemyEngine. Init
 * starts LateInit, which after one second fetches the engine and the player target and switches to
 * normal run. Until then vehicle is null: OnNormalRun relies on its catch, OnFastRun on its null
 * check, and OnAttack needs vehicle already set.
 */
using UnityEngine;
using System.Collections;
using System;

public class TrafficController : EnemyController
{
	private GroundEnemyEngine vehicle;
	public override void Init ()
	{
		base.Init ();
		rootObject = gameObject;
		StartCoroutine(LateInit());
	}

    private IEnumerator LateInit()
    {
        yield return new WaitForSeconds(1f);
        vehicle = GetComponent<GroundEnemyEngine>();
        target = GameManager.Instance.player;        
        OnNormalRun();
    }

	public override void Reset ()
	{
		// Sets only the state; the engine flags keep their values until the next run call.
		enemyState = EnemyState.NORMALRUN;
	}
	
	public override void OnNormalRun ()
	{
		try{
			vehicle.IsNormalRun = true;
			vehicle.IsFastRun = false;
			vehicle.IsAttactRun = false;
			enemyState = EnemyState.NORMALRUN;
		}catch(Exception e){
			Debug.LogError(e.Message);
		}
	}
	
	public override void OnFastRun ()
	{
		try{
            if (vehicle != null)
            {
                vehicle.IsNormalRun = false;
                vehicle.IsFastRun = true;
                vehicle.IsAttactRun = false;
            }
            else
            {
                Debug.Log(this.name + " Vehicle is null");
            }
			
			enemyState = EnemyState.FASTRUN;
		}catch(Exception e){
			Debug.LogError(e.Message);
		}
	}
	
	public override void OnAttack ()
	{
		vehicle.IsNormalRun = false;
		vehicle.IsFastRun = false;
		vehicle.IsAttactRun = true;
		enemyState = EnemyState.ATTACK;
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.layer == LayerMask.NameToLayer("Player"))
		{
			
			// While the player's normal car is active, a hit only spawns an effect. Otherwise the
			// vehicle dies, and IsDeath makes that happen only once.
			if(GameManager.Instance.player.objNormalCar.activeSelf)
			{
				GameHelper.Instance.ParticleManager.CloneHitEffect(other.contacts[0].point);
			}
			else if(!IsDeath)
				Death();
		}		
		else if(other.gameObject.layer == LayerMask.NameToLayer("AirEnemy")
			|| other.gameObject.layer == LayerMask.NameToLayer("GroundEnemy"))
			GameHelper.Instance.ParticleManager.CloneHitEffect(other.contacts[0].point);
	}
}

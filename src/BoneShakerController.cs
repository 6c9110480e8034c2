/*
 * Drives a ground enemy by setting run flags on its GroundEnemyEngine and keeping enemyState in
 * step with them. After Init, LateInit waits one second, finds the weapon, vehicle and player, and
 * starts the normal run. RunThread then switches to attack once the player is within a random
 * radius, and to fast run once the enemy falls behind the player's z or the player wins.
 */
using System;
using System.Collections;
using UnityEngine;

public class BoneShakerController : EnemyController
{
  private GroundEnemyEngine vehicle;

  public override void Init()
  {
    base.Init();
    this.StartCoroutine(this.LateInit());
  }

  private IEnumerator LateInit()
  {
    yield return new WaitForSeconds(1f);
    this.weapon = this.GetComponentInChildren<WeaponSystem>();
    this.vehicle = this.GetComponent<GroundEnemyEngine>();
    this.target = GameManager.Instance.player;
    this.rootObject = this.gameObject;
    this.OnNormalRun();
  }

  public IEnumerator RunThread()
  {
    float attackRadius = UnityEngine.Random.Range(this.AttactRadiusMin, this.AttactRadiusMax);
    // The loop needs enemyState NORMALRUN, which OnNormalRun sets just before it starts this
    // coroutine; each pass waits half a second and then compares the distance with the radius
    // drawn above.
    while (APIConsts.gamestatus == (int)GameState.RUN && this.enemyState == EnemyState.NORMALRUN)
    {
      yield return new WaitForSeconds(0.5f);
      if (Vector3.Distance(this.transform.position, GameManager.Instance.player.ActiveTransform.position) < attackRadius)
        this.enemyState = EnemyState.ATTACK;
    }
    if (this.enemyState == EnemyState.ATTACK)
      this.OnAttack();
    bool FacetoPlayer = true;
    // There is no z bound here. The loop ends when OnFastRun sets FASTRUN or the game status
    // leaves RUN.
    while (APIConsts.gamestatus == (int)GameState.RUN && this.enemyState == EnemyState.ATTACK)
    {
      yield return new WaitForSeconds(0.5f);
      if (this.transform.position.z < this.target.ActiveTransform.position.z)
        FacetoPlayer = false;
      if (!FacetoPlayer || APIConsts.gamestatus == (int)GameState.PLAYER_WIN)
        this.OnFastRun();
    }
  }

  public override void OnNormalRun()
  {
    try
    {
      this.weapon.Cancel();
      this.vehicle.IsNormalRun = true;
      this.vehicle.IsFastRun = false;
      this.vehicle.IsAttactRun = false;
      this.enemyState = EnemyState.NORMALRUN;
      this.StartCoroutine(this.RunThread());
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
      this.weapon.Cancel();
      this.vehicle.IsNormalRun = false;
      this.vehicle.IsFastRun = true;
      this.vehicle.IsAttactRun = false;
      this.enemyState = EnemyState.FASTRUN;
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
      this.weapon.Fire();
      this.vehicle.IsNormalRun = false;
      this.vehicle.IsFastRun = false;
      this.vehicle.IsAttactRun = true;
      this.enemyState = EnemyState.ATTACK;
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }

  /// <summary>
  /// The null checks let Reset also work if it is called before LateInit has found the weapon and
  /// the vehicle.
  /// </summary>
  public override void Reset()
  {
    try
    {
      base.Reset();
      if (this.weapon != null)
        this.weapon.Cancel();
      if (this.vehicle == null)
        return;
      this.vehicle.IsNormalRun = true;
      this.vehicle.IsFastRun = false;
      this.vehicle.IsAttactRun = false;
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }

  private void OnCollisionEnter(Collision other)
  {
    try
    {
      // Only contact with the player while the player's normal car is hidden kills this enemy, and
      // a dead enemy ignores any further hits.
      if (other.gameObject.layer != LayerMask.NameToLayer("Player") || GameManager.Instance.player.objNormalCar.activeSelf || this.IsDeath)
        return;
      this.Death();
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }
}

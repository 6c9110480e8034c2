/*
 * Drives a flying enemy that always moves toward negative world z at one of three speeds. Init
 * starts LateInit, which waits one second, looks up the player and weapon, and then starts the
 * normal run. The normal run starts RunThread, which fires the weapon once the player is close and
 * switches to the fast run once the bomber passes the player or the player wins. Contact with the
 * ground or the player ends the flight through the shared Death logic.
 */
using System;
using System.Collections;
using UnityEngine;

public class BomberController : EnemyController
{
  public float NormalRunSpeed;
  public float FastRunSpeed;
  public float AttackRunSpeed;
  private bool IsNormalRun;
  private bool IsAttackRun;
  private bool IsFastRun;
  public AudioSource engine;
  public AudioSource explosion;
  private bool IsGroundExplosion;

  public override void Init()
  {
    base.Init();
    this.IsGroundExplosion = false;
    this.StartCoroutine(this.LateInit());
  }

  private IEnumerator LateInit()
  {
    this.target = GameManager.Instance.player;
    yield return new WaitForSeconds(1f);
    this.weapon = this.GetComponentInChildren<WeaponSystem>();
    this.rootObject = this.gameObject;
    this.OnNormalRun();
  }

  private void Update()
  {
    // The else branch covers every state other than normal or fast, so the attack speed also
    // applies during the one second before LateInit calls OnNormalRun.
    float speed = 0.0f;
    if (this.IsNormalRun)
      speed = this.NormalRunSpeed;
    else if (this.IsFastRun)
      speed = this.FastRunSpeed;
    else
      speed = this.AttackRunSpeed;
    this.transform.Translate(-Vector3.forward * Time.deltaTime * speed, Space.World);
  }

  /// <summary>
  /// Sets only the local speed flags and leaves enemyState as Reset or an earlier run set it, and
  /// RunThread's loops depend on that state.
  /// </summary>
  public override void OnNormalRun()
  {
    try
    {
      this.engine.Play();
      this.IsNormalRun = true;
      this.IsFastRun = false;
      this.IsAttackRun = false;
      this.StartCoroutine(this.RunThread());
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
      this.IsNormalRun = false;
      this.IsFastRun = false;
      this.IsAttackRun = true;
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
      this.IsNormalRun = false;
      this.IsFastRun = true;
      this.IsAttackRun = false;
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }

  private IEnumerator RunThread()
  {
    // The radius is drawn once per run: with the defaults 25 and 75, a draw of 40 starts the
    // attack on the first half-second check where the player is under 40 units away.
    float attackRadius = UnityEngine.Random.Range(this.AttactRadiusMin, this.AttactRadiusMax);
    while (APIConsts.gamestatus == (int)GameState.RUN && this.enemyState == EnemyState.NORMALRUN)
    {
      yield return new WaitForSeconds(0.5f);
      if (Vector3.Distance(this.transform.position, GameManager.Instance.player.ActiveTransform.position) < attackRadius)
        this.enemyState = EnemyState.ATTACK;
    }
    if (this.enemyState == EnemyState.ATTACK)
      this.OnAttack();
    bool FacetoPlayer = true;
    // enemyState stays ATTACK here, so this loop ends only when the bomber passes the player's z
    // or the game status leaves RUN.
    while (APIConsts.gamestatus == (int)GameState.RUN && this.enemyState == EnemyState.ATTACK && this.transform.position.z > this.target.ActiveTransform.position.z)
    {
      yield return new WaitForSeconds(0.5f);
      if (this.transform.position.z < this.target.ActiveTransform.position.z)
        FacetoPlayer = false;
      // Both exits are tested after the wait, so OnFastRun runs on the tick where the bomber has
      // crossed the player's z or the player has won, and the loop condition then stops.
      if (!FacetoPlayer || APIConsts.gamestatus == (int)GameState.PLAYER_WIN)
        this.OnFastRun();
    }
  }

  private void OnCollisionEnter(Collision other)
  {
    try
    {
      // The flag keeps the ground explosion and its effects to a single play a flight; Init clears it.
      // A bomber already shot down does not die again.
      if (other.gameObject.layer == LayerMask.NameToLayer("Ground") && !this.IsGroundExplosion)
      {
        if (!this.IsDeath)
          this.Death();
        this.engine.Stop();
        this.explosion.Play();
        GameHelper.Instance.ParticleManager.CloneDeathEffect(this.transform.position, "Particle", 1, 5f, null);
        GameHelper.Instance.ParticleManager.CloneGroundEffect(this.transform.position);
        this.IsGroundExplosion = true;
      }
      else
      {
        // Player contact kills the bomber only while the player's normal car is hidden; otherwise
        // a suicide bomber damages the player through ChangeHealth and keeps flying.
        if (other.gameObject.layer != LayerMask.NameToLayer("Player") || this.IsDeath)
          return;
        if (!GameManager.Instance.player.objNormalCar.activeSelf)
          this.Death();
        else
        {
          if (this.IsSuicide)
            other.gameObject.SendMessageUpwards("ChangeHealth", -this.SuicideDamage, SendMessageOptions.DontRequireReceiver);
          GameHelper.Instance.ParticleManager.CloneDeathEffect(other.transform.position, "Particle", 1, 5f, null);
        }
      }
    }
    catch (Exception ex)
    {
      Debug.LogError(ex.Message);
    }
  }
}

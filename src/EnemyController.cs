/*
 * Holds the state, stats and death handling shared by the enemy controllers. Subclasses override
 * Init, Reset and the three run callbacks, and both ChangeHealth and a player collision end in
 * Death.
 */
using System;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
  protected WeaponSystem weapon;
  protected PlayerController target;
  [HideInInspector]
  public EnemyState enemyState;
  public bool IsSuicide;
  [HideInInspector]
  public bool IsDeath;
  public Material deathMatterial;
  public EnemyType enemyType;
  public GameObject rootObject;
  [HideInInspector]
  public int health = 10000;
  public int score = 10000;
  public float AttactRadiusMin = 25f;
  public float AttactRadiusMax = 75f;
  public float SuicideDelay = 1f;
  public float SuicideDamage = 1f;

  public virtual void Init()
  {
    // Pooled enemies come back from TrashMan with IsDeath still set by their last Death.
    this.IsDeath = false;
    Utils.SoundSetting(this.gameObject);
  }

  public virtual void Reset()
  {
    this.enemyState = EnemyState.NORMALRUN;
  }

  public virtual void OnNormalRun()
  {
  }

  public virtual void OnAttack()
  {
  }

  public virtual void OnFastRun()
  {
  }

  public virtual void StopAllThread()
  {
    this.Reset();
    this.StopAllCoroutines();
  }

  public virtual void Death()
  {
    this.IsDeath = true;
    if (this.weapon != null)
      this.weapon.Cancel();
    MeshRenderer[] componentsInChildren = this.GetComponentsInChildren<MeshRenderer>();
    for (int index = 0; index < componentsInChildren.Length; ++index)
      componentsInChildren[index].material = this.deathMatterial;
    // Health above zero, as after a fatal collision, gets only a small explosion and a sound.
    // Otherwise the body and its children fall under gravity with a slight push toward positive z.
    if (this.health > 0)
    {
      GameHelper.Instance.ParticleManager.CloneSmallGroundExplosion(this.transform.position);
      Utils.PlaySound(GameConst.GameSound.explosion_1, this.transform.position);
    }
    else
    {
      GameHelper.Instance.ParticleManager.CloneDeathEffect(this.transform.position, "Particle", 1, 180f, this.gameObject);
      foreach (Rigidbody childBody in this.GetComponentsInChildren<Rigidbody>())
      {
        childBody.useGravity = true;
        childBody.velocity = new Vector3(0.0f, 0.0f, 1f);
      }
      Rigidbody component = this.GetComponent<Rigidbody>();
      component.useGravity = true;
      component.velocity = new Vector3(0.0f, 0.0f, 1f);
    }
    // StopAllThread ends RunThread and any other coroutines before the enemy is removed from the
    // manager and pooled after 2.5 seconds.
    this.StopAllThread();
    GameManager.Instance.enemyManager.RemoveEnemy(this.name);
    TrashMan.despawnAfterDelay(this.rootObject, 2.5f);
    GameManager.Instance.OnDestroyEnemy(this);
  }

  public void ChangeHealth(float value)
  {
    // The cast truncates toward zero, so a value of -1.9 lowers health by only 1, and the 10000
    // default needs damage totalling 10000 before Death runs.
    this.health += (int) value;
    if (this.health > 0 || this.IsDeath)
      return;
    this.Death();
  }

  private void OnCollisionEnter(Collision other)
  {
    try
    {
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

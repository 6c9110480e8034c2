/*
 * Clears enemies that enter its trigger. Objects on the enemy, enemy weapon and traffic layers are
 * reset, removed from the enemy manager and returned to the TrashMan pool. MainBody colliders are
 * only reset and removed.
 */
using System;
using UnityEngine;

public class DestroyObjectController : MonoBehaviour
{
  private void Start()
  {
  }

  private void Update()
  {
  }

  private void OnTriggerEnter(Collider other)
  {
    if (other.gameObject.layer == LayerMask.NameToLayer("AirEnemy") || other.gameObject.layer == LayerMask.NameToLayer("GroundEnemy") || other.gameObject.layer == LayerMask.NameToLayer("EnemyWeapon") || other.gameObject.layer == LayerMask.NameToLayer("GroundTraffic"))
    {
      EnemyController component = other.GetComponent<EnemyController>();
      if (component != null)
      {
        component.Reset();
        GameManager.Instance.enemyManager.RemoveEnemy(component.name);
      }
      // The object is despawned even when it has no EnemyController, because GetComponent looks
      // only at the collider's own object.
      TrashMan.despawn(other.gameObject);
    }
    else
    {
      if (other.gameObject.layer != LayerMask.NameToLayer("MainBody"))
        return;
      EnemyController component = other.GetComponent<EnemyController>();
      if (component == null)
        return;
      component.Reset();
      GameManager.Instance.enemyManager.RemoveEnemy(component.name);
    }
  }
}

using UnityEngine;

/// <summary>
/// The player's tank form, under objTank. While active it drives ahead at speed and fights on its
/// own: the turret follows EnemyManager's closest enemy and the tank's WeaponSystem fires while
/// there is one.
/// </summary>
public class PlayerTankController : MonoBehaviour {
	public GameObject turret;
	public float speed = 20f;
	private WeaponSystem weapons;
	private bool IsFiring;

	void Start() {
		weapons = GetComponentInChildren<WeaponSystem>();
		for(int i = 0; i < weapons.weapons.Length; i++) {
			weapons.SetActiveWeapon(i);
		}
	}

	void Update() {
		if(APIConsts.gamestatus != (int)GameState.RUN) {
			OnCancel();
			return;
		}
		// objTank itself moves, as the car is put back where objTank is when the form ends.
		GameManager.Instance.player.objTank.transform.Translate(Vector3.forward * Time.deltaTime * speed, Space.World);
		GameObject enemy = GameManager.Instance.enemyManager.closestEnemy;
		bool hasTarget = enemy != null && enemy.activeInHierarchy;
		if(hasTarget) {
			turret.transform.LookAt(enemy.transform);
			if(!IsFiring) {
				weapons.Fire();
				IsFiring = true;
			}
		} else {
			OnCancel();
		}
	}

	void OnDisable() {
		OnCancel();
	}

	public void OnCancel() {
		if(weapons != null) {
			weapons.Cancel();
		}
		IsFiring = false;
	}
}

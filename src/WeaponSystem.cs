using UnityEngine;
using System.Collections;

/// <summary>
/// The guns of the player's car or of an enemy. Fire sets every active weapon shooting its
/// projectile prefab at rateOfFire shots a second until Cancel; an empty magazine reloads in
/// reloadTime seconds.
/// </summary>
public class WeaponSystem : MonoBehaviour {
	public Weapon[] weapons;
	private bool IsFiring;

	/// <summary>
	/// Shows or hides the weapon's muzzle object as IsActive says and fills its ammo.
	/// </summary>
	public void SetActiveWeapon(int index) {
		Weapon weapon = weapons[index];
		weapon.muzzle.gameObject.SetActive(weapon.IsActive);
		weapon.currentAmmo = weapon.ammoCapacity;
	}

	/// <summary>
	/// A second call while firing changes nothing. Each weapon checks IsActive before every shot,
	/// so a weapon unlocked while firing joins in.
	/// </summary>
	public void Fire() {
		if(IsFiring)
			return;
		IsFiring = true;
		foreach(Weapon weapon in weapons) {
			StartCoroutine(Shoot(weapon));
		}
	}

	public void Cancel() {
		IsFiring = false;
		StopAllCoroutines();
	}

	// A deactivated object loses its coroutines, so firing has to start again afterwards.
	void OnDisable() {
		Cancel();
	}

	IEnumerator Shoot(Weapon weapon) {
		while(true) {
			if(!weapon.IsActive || weapon.rateOfFire <= 0) {
				yield return null;
				continue;
			}
			if(weapon.currentAmmo <= 0) {
				yield return new WaitForSeconds(weapon.reloadTime);
				weapon.currentAmmo = weapon.ammoCapacity;
				continue;
			}
			Launch(weapon);
			weapon.currentAmmo--;
			yield return new WaitForSeconds(1f / weapon.rateOfFire);
		}
	}

	/// <summary>
	/// Projectile and Beam shoot along the muzzle; Raycast aims from the muzzle straight at the
	/// target; Thunder strikes down on the target from above. The player's target is the closest
	/// enemy, an enemy's target is the player.
	/// </summary>
	void Launch(Weapon weapon) {
		Vector3 position = weapon.muzzle.position;
		Quaternion rotation = weapon.muzzle.rotation;
		Projectile template = weapon.projectile.GetComponent<Projectile>();
		if(weapon.weaponType == WeaponType.Raycast || weapon.weaponType == WeaponType.Thunder) {
			Vector3 target = template.IsPlayerWeapon ? GameManager.Instance.enemyManager.GetClosestEnemy() : GameManager.Instance.player.ActiveTransform.position;
			if(weapon.weaponType == WeaponType.Thunder)
				position = target + Vector3.up * 30f;
			rotation = Quaternion.LookRotation(target - position);
		}
		GameObject go = (GameObject) Instantiate(weapon.projectile, position, rotation);
		go.GetComponent<Projectile>().damage = weapon.weaponType == WeaponType.Beam ? weapon.beamPower : weapon.power;
		// The shot never hits the body it is fired from, which catches up with it in its first frame.
		Collider shot = go.GetComponent<Collider>();
		for(Transform t = weapon.muzzle; t != null; t = t.parent) {
			foreach(Collider own in t.GetComponents<Collider>())
				Physics.IgnoreCollision(shot, own);
		}
	}
}

[System.Serializable]
public class Weapon {
	public WeaponType weaponType;
	public GameObject projectile;
	public Transform muzzle;
	public bool IsActive = true;
	public float power = 10f;
	public float beamPower = 10f;
	public float rateOfFire = 4f;
	public int ammoCapacity = 30;
	public int currentAmmo = 30;
	public float reloadTime = 2f;
}

/*
 * Runs the player vehicle, which has three forms (a normal car, a tank and a monster truck), with
 * one of them active at a time. Each timed pickup (nitro, truck, tank or shield) starts a
 * coroutine that counts down in one-second steps, updates the HUD and then undoes the effect. The
 * running countdown is kept, so a repeat pickup stops it first. ChangeHealth applies hits only to
 * the unshielded car without nitro and calls Death at zero. The vehicle components and carselected
 * are set by a subclass such as BatMobileController, and they must be set before these methods
 * run.
 */
using UnityEngine;
using System.Collections;
using EVP;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Effect durations, in seconds.
    /// </summary>
    float ON_TRUCK_TIME = 10.0f;
    float ON_TANK_TIME = 15.0f;
    float ON_NITRO_TIME = 10.0f;
    float ON_SHIELD_TIME = 20.0f;
    bool IsShieldActive = false;
    public GameObject shieldEffect;
    public int NukeCount = 0;
    public GameObject[] miniGunObjects;
    protected CarInfo carselected;

    public WeaponSystem weapons;
    public GameObject nitro;
    [HideInInspector]
    public GameObject nitro_camera;

    protected VehicleController vehicle;
    protected VehicleAudio vehicleAudio;
    public Material deathMaterial;

    [HideInInspector]
    public float playerHealth = 1000f;

    [HideInInspector]
    public float playerHealthOriginal = 1000.0f;
    [HideInInspector]
    public bool IsLaserActive = false;
    [HideInInspector]
    public bool IsOrbActive = false;
    [HideInInspector]
    public bool IsThunderActive = false;
    [HideInInspector]
    public bool IsRocketActive = true;

    public CarModel CarModel;


    /// <summary>
    /// Picks the car if it is active, else the tank's controller transform, else the truck, which
    /// is returned even when inactive.
    /// </summary>
    public Transform ActiveTransform
    {
        get
        {
            if (objNormalCar.activeSelf)
            {
                return objNormalCar.transform;
            }
            if (objTank.activeSelf)
            {
                return objTankTransform;
            }
            return objTruck.transform;
        }
    }

    public float HealthPercent
    {
        get
        {
            // For example, 250 of 1000 gives 0.25; an original of 0 gives infinity or NaN rather
            // than an exception.
            return playerHealth / playerHealthOriginal;
        }
    }

    public GameObject objTank;
    public GameObject objTruck;
    public GameObject objNormalCar;
    protected Transform objTankTransform;
    // The running countdowns, so that a new pickup of the same kind, or the other form, replaces
    // them.
    IEnumerator nitroCountdown, formCountdown, shieldCountdown;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// IsInit shortens the run to 1 second. The loop checks once per second, so the effect ends at
    /// the first check at or past the interval; over the normal 10 seconds the HUD bar falls by
    /// about one tenth per second.
    /// </summary>
    IEnumerator Nitro(bool IsInit)
    {
        float interval = ON_NITRO_TIME;
        IngameMenuManager.Instance.hudMenu.UpdateEffectTime(1, "Nitro");
        if (IsInit)
        {
            interval = 1.0f;
        }
        float startTime = Time.time;
        nitro.SetActive(true);
        nitro_camera.SetActive(true);
        vehicle.maxDriveForce = 100000;
        vehicle.IsNitroRun = true;
        while ((Time.time - startTime) < interval)
        {
            yield return new WaitForSeconds(1.0f);
            IngameMenuManager.Instance.hudMenu.UpdateEffectTime(1 - (Time.time - startTime) / interval, "Nitro");
        }
        // If ActiveNitro stops this coroutine, the lines from here on are skipped, and the run
        // that replaces it turns the effect off when it ends.
        vehicle.IsNitroRun = false;
        nitro.SetActive(false);
        nitro_camera.SetActive(false);
        // Drive force is set back to 2500, whatever it was before the boost.
        vehicle.maxDriveForce = 2500;
        IngameMenuManager.Instance.hudMenu.HideEffectTime();
    }

    /// <summary>
    /// Setting gamestatus to PLAYER_WIN ends the FixRotateAngle loop and stops ChangeHealth from calling
    /// Death again.
    /// </summary>
    public void Death()
    {
        weapons.Cancel();
        vehicleAudio.engine.audioSource.Stop();
        // Inactive children are skipped by default, so only renderers on active objects get the
        // death material.
        MeshRenderer[] meshs = GetComponentsInChildren<MeshRenderer>();
        foreach(MeshRenderer r in meshs)
        {
            r.material = deathMaterial;
        }
        Utils.PlaySound (GameConst.GameSound.explode2, ActiveTransform.position);
        nitro.SetActive (false);
        vehicle.IsDeath = true;
        GameHelper.Instance.ParticleManager.CloneDeathEffect (ActiveTransform.position,"Particle", 1,180,gameObject);
        APIConsts.gamestatus = (int)GameState.PLAYER_WIN;
        GameManager.Instance.GameOver();
    }

    /// <summary>
    /// damage is added, so a negative value hurts and a positive one heals, and the result is
    /// clamped between 0 and playerHealthOriginal. For example, health 100 and damage -150 give
    /// -50, which is clamped to 0 and calls Death while the game runs. Hits are ignored in the tank
    /// or truck, during nitro and under the shield.
    /// </summary>
    public void ChangeHealth(float damage)
    {
        if (objNormalCar.activeSelf && !nitro.activeSelf && !IsShieldActive)
        {
            playerHealth += damage;
            if (playerHealth > playerHealthOriginal)
            {
                playerHealth = playerHealthOriginal;
            }
            if (playerHealth < 0)
            {
                playerHealth = 0;
            }
            IngameMenuManager.Instance.hudMenu.UpdateText(GameManager.Instance.score+string.Empty, playerHealth, playerHealthOriginal,NukeCount,weapons.weapons[0].currentAmmo);
            // Death fires only while gamestatus is RUN, so repeated hits at zero health do not call
            // it again.
            if (playerHealth <= 0 && APIConsts.gamestatus == (int)GameState.RUN)
            {
              Death();
            }
        }
    }

	/// <summary>
	/// Every 2 seconds while gamestatus is RUN, resets the local rotation of the car or truck. The
	/// tank is left as it is.
	/// </summary>
	protected IEnumerator FixRotateAngle( )
	{		
		// The first reset comes after about 4 seconds. The status is checked before each wait, so
		// one reset can still happen up to 2 seconds after the status leaves RUN.
		yield return new WaitForSeconds (2.0f);
		while (APIConsts.gamestatus == (int)GameState.RUN) {
			yield return new WaitForSeconds (2.0f);
			if (objNormalCar.activeSelf) {
				vehicle.transform.localRotation = Quaternion.Euler (Vector3.zero );
			} else if (objTruck.activeSelf) {
				objTruck.transform.localRotation = Quaternion.Euler (Vector3.zero );
			}			
		}
	}

    public virtual void ActiveNitro(bool IsInit=false)
    {
        // Stopping the old run skips its cleanup; the new run turns the effect off when it ends.
        if (nitroCountdown != null)
            StopCoroutine(nitroCountdown);
        StartCoroutine (nitroCountdown = Nitro(IsInit));
    }

    /// <summary>
    /// The truck takes over the car's lane and appears 1 unit above the form active before it. The
    /// countdown coroutine swaps back; it replaces a tank or truck countdown still running.
    /// </summary>
    public virtual void ActiveMonsterTruck()
    {
        // Read before any form is deactivated, since ActiveTransform depends on which form is
        // active.
        Vector3 position = ActiveTransform.position;
        objNormalCar.SetActive(false);
        objTank.SetActive(false);
        objTruck.SetActive(true);
        VehicleController truckController = objTruck.GetComponent<VehicleController>();
        truckController.currentlane = vehicle.currentlane;
        objTruck.transform.position = position+Vector3.up;        
        GameManager.Instance.cameraController.target = objTruck.transform;
        // A stopped form countdown never swaps back, so the tank's OnCancel in its cleanup does
        // not run either; only the new countdown brings back the car.
        if (formCountdown != null)
            StopCoroutine(formCountdown);
        StartCoroutine(formCountdown = OnMonsterTruckCountdown());
    }

    public virtual void ActiveSupperTank()
    {
        // The position is read from the form active before the swap, so the tank appears where
        // the car or the truck stood.
        Vector3 position = ActiveTransform.position;
        objTruck.SetActive(false);
        objNormalCar.SetActive(false);
        objTank.SetActive(true);
        objTank.transform.position = position + Vector3.up;
        PlayerTankController tankController = objTank.GetComponentInChildren<PlayerTankController>();
        GameManager.Instance.cameraController.target = tankController.gameObject.transform;
        if (formCountdown != null)
            StopCoroutine(formCountdown);
        StartCoroutine(formCountdown = OnTankCountdown());
    }

    IEnumerator OnMonsterTruckCountdown()
    {
        float timePercent = 1.0f;
        float countDownStartTime = Time.time;
        while ((Time.time - countDownStartTime) < ON_TRUCK_TIME)
        {            
            yield return new WaitForSeconds(1.0f);
            timePercent = 1 - (Time.time - countDownStartTime) / ON_TRUCK_TIME;
            IngameMenuManager.Instance.hudMenu.UpdateEffectTime(timePercent, "Monster Truck");
        }
        // Both controllers are reset and the car is placed 1 unit above the truck before the forms
        // are swapped.
        VehicleController truckController = objTruck.GetComponent<VehicleController>();
        truckController.Reset();
        objNormalCar.transform.position = objTruck.transform.position + Vector3.up;
        GameManager.Instance.cameraController.target = objNormalCar.transform;
        vehicle.Reset();
        objTruck.SetActive(false);
        objNormalCar.SetActive(true);
        objTank.SetActive(false);
        IngameMenuManager.Instance.hudMenu.HideEffectTime();
    }

    IEnumerator OnTankCountdown()
    {
        
        float timePercent = 1.0f;
        float countDownStartTime = Time.time;
        while ((Time.time - countDownStartTime) < ON_TANK_TIME)
        {
            yield return new WaitForSeconds(1.0f);
            timePercent = 1 - (Time.time - countDownStartTime) / ON_TANK_TIME;
            IngameMenuManager.Instance.hudMenu.UpdateEffectTime(timePercent, "Supper Tank");
        }
        // The car appears 1 unit above the tank object, and the tank controller's OnCancel runs
        // before the tank is hidden.
        objNormalCar.transform.position = objTank.transform.position + Vector3.up;
        vehicle.Reset();
        GameManager.Instance.cameraController.target = objNormalCar.transform;
        PlayerTankController tankController = objTank.GetComponentInChildren<PlayerTankController>();
        tankController.OnCancel();
        objTruck.SetActive(false);
        objTank.SetActive(false);
        
        objNormalCar.SetActive(true);
        IngameMenuManager.Instance.hudMenu.HideEffectTime();
        yield return null;
    }

    /// <summary>
    /// Does nothing here; a subclass overrides it to apply pickups to its car.
    /// </summary>
    public virtual void WeaponPromoted(string pubType)
    {
    }

    /// <summary>
    /// Each call restarts the countdown, stopping the one still running, so the shield lasts the
    /// full time from the last pickup.
    /// </summary>
    public void ActiveShield()
    {
        IsShieldActive = true;
        shieldEffect.SetActive(true);
        if (shieldCountdown != null)
            StopCoroutine(shieldCountdown);
        StartCoroutine (shieldCountdown = ActiveShieldCountDown());
    }

    /// <summary>
    /// Clearing IsShieldActive at the end lets ChangeHealth take hits again. Every countdown writes
    /// to the same HUD effect display, each with its own label.
    /// </summary>
    IEnumerator ActiveShieldCountDown()
    {

        float timePercent = 1.0f;
        float countDownStartTime = Time.time;
        while ((Time.time - countDownStartTime) < ON_SHIELD_TIME)
        {
            yield return new WaitForSeconds(1.0f);
            timePercent = 1 - (Time.time - countDownStartTime) / ON_SHIELD_TIME;
            IngameMenuManager.Instance.hudMenu.UpdateEffectTime(timePercent, "Shield");
        }

        shieldEffect.SetActive(false);
        IsShieldActive = false;
        IngameMenuManager.Instance.hudMenu.HideEffectTime();
    }

}

/*
 * Sets up the player's car one frame after it starts. It fetches the vehicle and tank components,
 * shows only the normal car, picks the selected CarInfo for the current game mode and copies that
 * car's weapon data into the WeaponSystem slots. WeaponPromoted edits that same CarInfo object for
 * a pickup and then runs the copy again, so the slots follow carselected after every pickup.
 */
using UnityEngine;
using System.Collections;
public class BatMobileController : PlayerController
{
    void Start()
    {
        // LateInit runs as a coroutine so it can wait one frame before reading other objects.
        StartCoroutine(LateInit());    
	}

    public IEnumerator LateInit()
    {
        // Resumes on the next frame, so components that set themselves up in their own Start
        // during the first frame have done so before they are read here.
        yield return null;
        shieldEffect.SetActive(false);
        Utils.SoundSetting(gameObject);
        vehicle = objNormalCar.GetComponentInChildren<EVP.VehicleController>();
        vehicleAudio = objNormalCar.GetComponentInChildren<EVP.VehicleAudio>();
        // GetComponentInChildren skips inactive objects by default, so these lookups must come
        // before the tank and truck are deactivated below.
        objTankTransform = objTank.GetComponentInChildren<PlayerTankController>().transform;
        objNormalCar.SetActive(true);
        objTank.SetActive(false);
        objTruck.SetActive(false);
        PlayerInfo playerInfo = GameHelper.Instance.playerInfo;
        // Endless mode reads the stored carInfo list. Any other mode reads endlessCarInfo, which is null
        // until BuildEndlessCarInfo has run.
        if (APIConsts.gameMode == (int)APIConsts.GameMode.ENDLESS)
        {
            carselected = playerInfo.carInfo[playerInfo.selectedCarIndex];
        }
        else
        {
            carselected = playerInfo.endlessCarInfo[playerInfo.selectedCarIndex];
        }      
        // carselected refers to the CarInfo object held in the array, not a copy, so
        // WeaponPromoted's edits also change that array's entry in playerInfo.
        ApplyCarInfoToCar();
        // The current health becomes the maximum that ChangeHealth clamps to and HealthPercent
        // divides by.
        playerHealthOriginal = playerHealth;
        StartCoroutine (FixRotateAngle());
    }
  

    /// <summary>
    /// Copies the selected car's weapon entries into seven WeaponSystem slots: entry 0 feeds slots
    /// 0 and 1, entry 1 feeds slots 2 and 3, and entries 2, 3 and 4 feed slots 4, 5 and 6. It needs
    /// at least five weapon entries and seven slots, and each currentlevel must index into that
    /// weapon's power list, or the indexing throws.
    /// </summary>
    public void ApplyCarInfoToCar()
    {
        weapons.weapons[0].IsActive = carselected.weapon[0].IsUnlocked;//Minigun
        // powers parses the comma list on every read; with the default ten values from 10 to 100
        // and currentlevel 2, the power is 30.
        weapons.weapons[0].power = carselected.weapon[0].powers[carselected.weapon[0].currentlevel];
        weapons.weapons[0].rateOfFire = carselected.weapon[0].rateOfFire;
        weapons.SetActiveWeapon (0);

        weapons.weapons[1].IsActive = carselected.weapon[0].IsUnlocked;
        weapons.weapons[1].power = carselected.weapon[0].powers[carselected.weapon[0].currentlevel];
        weapons.weapons[1].rateOfFire = carselected.weapon[0].rateOfFire;
        weapons.SetActiveWeapon (1);

        weapons.weapons[2].IsActive = carselected.weapon[1].IsUnlocked;//ROCKET
        weapons.weapons[3].IsActive = carselected.weapon[1].IsUnlocked;//ROCKET
        weapons.weapons[2].power = carselected.weapon[1].powers[carselected.weapon[1].currentlevel];
        weapons.weapons[3].power = carselected.weapon[1].powers[carselected.weapon[1].currentlevel];
        weapons.weapons[2].rateOfFire = carselected.weapon[1].rateOfFire;
        weapons.weapons[3].rateOfFire = carselected.weapon[1].rateOfFire;
        // Rocket ammo is one per level, capped at 4 below: level 0 gives 1, level 2 gives 3, and
        // level 5 would give 6 and is cut to 4.
        weapons.weapons[2].ammoCapacity = (carselected.weapon[1].currentlevel+1);//Total Bullets
        weapons.weapons[3].ammoCapacity = (carselected.weapon[1].currentlevel+1);//Total Bullets
         if(weapons.weapons[2].ammoCapacity > 4){
            weapons.weapons[2].ammoCapacity =4;
        }if(weapons.weapons[3].ammoCapacity >4){
             weapons.weapons[3].ammoCapacity=4;
         }
         weapons.SetActiveWeapon(2);
         weapons.SetActiveWeapon(3);
         weapons.weapons[4].IsActive = carselected.weapon[2].IsUnlocked;//Orb Fire
         weapons.weapons[4].power = carselected.weapon[2].powers[carselected.weapon[2].currentlevel];
         weapons.weapons[4].rateOfFire = carselected.weapon[2].rateOfFire;
         // Orb ammo is the level plus one with no cap, so level 9 gives 10.
         weapons.weapons[4].ammoCapacity = (carselected.weapon[2].currentlevel+1);
         weapons.SetActiveWeapon(4);

         weapons.weapons[5].IsActive = carselected.weapon[3].IsUnlocked;//Thunder
         weapons.weapons[5].power = carselected.weapon[3].powers[carselected.weapon[3].currentlevel];
         weapons.weapons[5].rateOfFire = carselected.weapon[3].rateOfFire;
        weapons.SetActiveWeapon (5);

         weapons.weapons[6].IsActive = carselected.weapon[4].IsUnlocked;//Laser
         weapons.weapons[6].power = carselected.weapon[4].powers[carselected.weapon[4].currentlevel];
        // The laser's beam power gets the same value as its power.
        weapons.weapons[6].beamPower = carselected.weapon[4].powers[carselected.weapon[4].currentlevel];
         weapons.weapons[6].rateOfFire = carselected.weapon[4].rateOfFire;

         weapons.SetActiveWeapon(6);

         // These flags mirror the first slot of each weapon group after the copy.
         IsRocketActive = weapons.weapons[2].IsActive;
        IsOrbActive = weapons.weapons[4].IsActive;
        IsThunderActive = weapons.weapons[5].IsActive;
        IsLaserActive = weapons.weapons[6].IsActive;
        


 //Debug Weapon Infos
        Debug.Log ( name+ "Minigun1 IsActive " + weapons.weapons[0].IsActive);
        Debug.Log ( name+ "Minigun1 Power " + weapons.weapons[0].power);
        Debug.Log ( name+ "Minigun1 RateOfFire " + weapons.weapons[0].rateOfFire);

        Debug.Log ( name+ "Minigun2 IsActive " + weapons.weapons[1].IsActive);
        Debug.Log ( name+ "Minigun2 Power " + weapons.weapons[1].power);
        Debug.Log ( name+ "Minigun2 RateOfFire " + weapons.weapons[1].rateOfFire);

        Debug.Log ( name+ "Rocket1 IsActive " + weapons.weapons[2].IsActive);
        Debug.Log ( name+ "Rocket1 Power " + weapons.weapons[2].power);
        Debug.Log ( name+ "Rocket1 RateOfFire " + weapons.weapons[2].rateOfFire);

        Debug.Log ( name+ "Rocket2 IsActive " + weapons.weapons[3].IsActive);
        Debug.Log ( name+ "Rocket2 Power " + weapons.weapons[3].power);
        Debug.Log ( name+ "Rocket2 RateOfFire " + weapons.weapons[3].rateOfFire);

        Debug.Log ( name+ "Orb1 IsActive " + weapons.weapons[4].IsActive);
        Debug.Log ( name+ "Orb1 Power " + weapons.weapons[4].power);
        Debug.Log ( name+ "Orb1 RateOfFire " + weapons.weapons[4].rateOfFire);

        Debug.Log ( name+ "Thunder IsActive " + weapons.weapons[5].IsActive);
        Debug.Log ( name+ "Thunder Power " + weapons.weapons[5].power);
        Debug.Log ( name+ "Thunder RateOfFire " + weapons.weapons[5].rateOfFire);

        Debug.Log ( name+ "Laser IsActive " + weapons.weapons[6].IsActive);
        Debug.Log ( name+ "Laser Power " + weapons.weapons[6].power);
        Debug.Log ( name+ "Laser RateOfFire " + weapons.weapons[6].rateOfFire);

    }

    /// <summary>
    /// Applies the pickup named by pubType to carselected, matching the name exactly, case
    /// included, and then copies the car into the slots again so the change takes effect at once.
    /// MonsterTruck, Nitro, SupperTank and unknown names change nothing here but still cause the
    /// copy.
    /// </summary>
    public override void WeaponPromoted (string pubType)
    {
        switch (pubType)
        {
          
            case "MonsterTruck":
                break;
            case "Thunder":
                carselected.weapon[3].IsUnlocked = true;//Unlock Thunder
                break;
            case "ThunderPower":
                // IncreasePower raises the level by one, up to 9, which selects the next power
                // value; an unlock case only sets the flag.
                carselected.weapon[3].IncreasePower();
                break;
            case "Laser":
                carselected.weapon[4].IsUnlocked = true;
                break;
            case "LaserPower":
                carselected.weapon[4].IncreasePower();
                break;
            case "OrbFire":
                carselected.weapon[2].IsUnlocked = true;
                break;
            case "OrbfirePower":
                carselected.weapon[2].IncreasePower();
                break;
            case "OrbfireSpeed":
                // Rate of fire rises by one per pickup with no upper bound.
                carselected.weapon[2].rateOfFire ++;
                break;
            case "Rocket":
                carselected.weapon[1].IsUnlocked = true;
                break;
            case "RocketPower":
                carselected.weapon[1].IncreasePower();
                break;
            case "RocketSpeed":
                carselected.weapon[1].rateOfFire ++;
                break;
            case "Shotgun":
                // Entry 0 feeds both slots 0 and 1, so the Shotgun pickups change both.
                carselected.weapon[0].IsUnlocked = true;
                break;
            case "ShotgunPower":
                carselected.weapon[0].IncreasePower();
                break;
            case "ShotgunSpeed":
                carselected.weapon[0].rateOfFire ++;
                break;
            case "Nitro":
                break;
            case "SupperTank":
                break;
            default:
                break;
        }
        ApplyCarInfoToCar();
    }
}

/*
 * Turns UI button and joystick events into actions on the current player. These actions are firing
 * and cancelling weapons, aiming the minigun objects from the joystick axes, changing lanes and
 * braking. Each handler fetches the player from GameManager.Instance afresh rather than caching
 * it. The driving handlers resolve the vehicle through GetVehicleController, which picks whichever
 * of the normal car or truck is active.
 */
using UnityEngine;
using System.Collections;
public class VehicleStandardInput : MonoBehaviour{
	[HideInInspector]
	public EVP.VehicleController target;
	PlayerController player;
	public ETCJoystick etcJoyStick;
    float maxUpAngle = 30;
    float maxRightAngle = 30;
    public void OnShoot()
    {
        if (GameManager.Instance.IsInitialized && APIConsts.gamestatus == (int)GameState.RUN)
        {
            player = GameManager.Instance.player;
            player.weapons.Fire();           
            Debug.Log("OnShoot:" + etcJoyStick.axisX.axisValue + "," + etcJoyStick.axisY.axisValue);
        }
    }
    public void OnMoveCanon()
    {
        if (GameManager.Instance.IsInitialized && APIConsts.gamestatus == (int)GameState.RUN)
        {
            player = GameManager.Instance.player;            
            // Axis values scale linearly into degrees, so an axisY of 0.5 gives 15 degrees; the
            // pitch is negated when building the rotation.
            float currentUpAngle= etcJoyStick.axisY.axisValue * maxUpAngle;
            float currentRightAngle = etcJoyStick.axisX.axisValue * maxRightAngle;
            for (int i = 0; i < player.miniGunObjects.Length; i++)
            {
                player.miniGunObjects[i].transform.localRotation = Quaternion.Euler(-currentUpAngle, currentRightAngle, 0);
            }
        }
    }
	EVP.VehicleController GetVehicleController(){
		EVP.VehicleController v=null;
		// Any exception while reaching the player or its vehicles is logged and swallowed, leaving
		// v null so callers skip the action.
		try{
            player = GameManager.Instance.player;
            // The normal car is checked first, so it wins if both are active; if neither is active
            // the result is null.
            if (player.objNormalCar.activeSelf)
            {
                v = player.objNormalCar.GetComponent<EVP.VehicleController>();
            }
            else if (player.objTruck.activeSelf)
            {
                v = player.objTruck.GetComponent<EVP.VehicleController>();
            }

		}catch(System.Exception e){
			Debug.Log(e.Message);
		}
		return v;

	}
    public void OnCancelShoot()
    {
        player = GameManager.Instance.player;       
        player.weapons.Cancel();

        // Restores every minigun to its unrotated local orientation, undoing the aim set by
        // OnMoveCanon.
        for (int i=0;i< player.miniGunObjects.Length; i++)
        {
            player.miniGunObjects[i].transform.localRotation = Quaternion.Euler(0, 0, 0);

        }

    }
    public void OnWheelLeft()
    {
        target = GetVehicleController();
        if (target != null) {
            target.ChangeLaneLeft();
        }
    }
	IEnumerator wheelLeft(){
		target = GetVehicleController ();
		if (target != null) {
			// Steers left for 0.1 seconds, then right for 0.1 seconds, then centres the wheel.
			target.steerInput = -0.2f;
			yield return new WaitForSeconds(0.1f);
			target.steerInput = 0.2f;
			yield return new WaitForSeconds(0.1f);
			target.steerInput = 0f;
		}
		yield return null;
	}
	public void OnWheelRight(){
        target = GetVehicleController();
        if (target != null) {
            target.ChangeLaneRight();
        }
    }
	IEnumerator wheelRight(){
		target = GetVehicleController ();
		if (target != null) {
			target.steerInput = 0.2f;
			// The right steer is held for a full second before the counter-steer.
			yield return new WaitForSeconds(1);
			target.steerInput = -0.2f;
			yield return new WaitForSeconds(0.1f);
			target.steerInput = 0f;
		}
		yield return null;
	}
	public void OnBrake(){
        target = GetVehicleController();
        if (target != null) {
            // Press and release use separate flags, and neither is cleared here.
            target.IsBrakePress = true;
        }
	}
	public void OnBrakeRelease(){
        target = GetVehicleController();
        if (target != null) {
            target.IsBrakeRelease = true;
        }
	}
}

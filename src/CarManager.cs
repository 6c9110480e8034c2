/*
 * Keeps private car-list and current-car fields; Start and Update do nothing.
 */
using UnityEngine;

public class CarManager : MonoBehaviour
{

    CarInfo[] carInfos;
    CarInfo currentCar;

    void Start()
    {

    }
    void Update()
    {

    }

}

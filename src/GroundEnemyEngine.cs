/*
 * Moves a ground enemy toward world -z every frame and spins its wheels to match, at one of three
 * speeds chosen by flags that controllers set. IsNormalRun takes priority over IsFastRun, and
 * attack speed applies when neither is set; IsDeath stops both motion and spin.
 */
using UnityEngine;

public class GroundEnemyEngine : MonoBehaviour
{
    [HideInInspector]
    public bool IsAttactRun = false;
    [HideInInspector]
    public bool IsFastRun = false;
    public GameObject[] Wheels;
    [HideInInspector]
    public bool IsDeath = false;
    [HideInInspector]
	public bool IsNormalRun = true;
    public Space WheelsRotorSpace = Space.Self;
    public Vector3 rotateAxist = Vector3.right;
    public int normalSpeed = 10;
    public int attactSpeed = 2;
    public int fastSpeed = 50;
    void Start()
    {
        IsNormalRun = true;
        IsFastRun = false;
        IsAttactRun = false;
    }

    private int getSpeed()
    {

        if (IsNormalRun)
        {
            return normalSpeed;
        }
        else if (IsFastRun)
        {
            return fastSpeed;
        }
        else
        {
           return attactSpeed;
        }
    }

    private void wheelRotate(int speed)
    {
        // Wheels turn speed/25 radians per frame, converted to degrees and not scaled by frame
        // time: normal speed 10 gives 0.4 rad, about 22.9° per frame.
        float wheelspeed = speed / 25f;
        foreach (GameObject wheel in Wheels)
        {
            wheel.transform.Rotate(rotateAxist, -wheelspeed * Mathf.Rad2Deg, WheelsRotorSpace);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!IsDeath)
        {
            int speed = getSpeed();
            wheelRotate(speed);
            transform.Translate(-Vector3.forward * Time.deltaTime * speed, Space.World);
        }
    }
}

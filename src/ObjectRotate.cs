using UnityEngine;

public class ObjectRotate : MonoBehaviour
{
    /// <summary>
    /// Read as radians per second. It is converted to degrees for Transform.Rotate, so 10 gives
    /// about 573 degrees per second.
    /// </summary>
    public float speed = 10.0f;
    public Vector3 direction = new Vector3();
    public Space space;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(direction, speed * Mathf.Rad2Deg * Time.deltaTime, space);
    }
}

/*
 * Decides whether the internet is reachable in two steps. PingStart first reads
 * Application.internetReachability: only a local-area connection goes on to a ping, while carrier
 * data or no network set NotAvailable at once. Update then polls the ping each frame. A finished
 * ping sets Available, one still open after waitingTime sets NotAvailable, and either way the ping
 * is released and checking stops. mInternetStatus keeps its previous value while a ping is
 * pending.
 */
using UnityEngine;

public class InternetChecker : MonoBehaviour
{
    public enum InternetStatus
    {
        NotAvailable,
        Available
    }

    private const bool allowCarrierDataNetwork = false;
    private const string pingAddress = "8.8.4.4";
    private const float waitingTime = 2.0f;

    private Ping ping;
    private float pingStartTime;
    public InternetStatus mInternetStatus;

    private bool stopCheck = true;


    public void PingStart()
    {
        stopCheck = false;
        bool connected;
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                {
                    connected = true;
                    break;
                }
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                {
                    connected = false;
                    break;
                }
            default:
                connected = false;
                break;
        }
        if (!connected)
        {
            mInternetStatus = InternetStatus.NotAvailable;
            stopCheck = true;
            Debug.Log("No Internet connection 11111");
            return;
        }

        // The result is read in Update. PingStart can be called again to recheck; a ping still
        // waiting is released first.
        if (ping != null)
            ping.DestroyPing();
        ping = new Ping(pingAddress);
        pingStartTime = Time.time;
    }
	
	// Use this for initialization
	void Start ()
    {
        PingStart();
	}
	// Update is called once per frame
	void Update ()
    {
        // Example: a ping started at 5.0 s and still open at 6.9 s keeps waiting; at 7.0 s or
        // later it is reported NotAvailable.
        if (ping != null && stopCheck == false)
        {
            if (ping.isDone)
            {
                // A completed ping counts as available without reading its round-trip time.
                mInternetStatus = InternetStatus.Available;
                stopCheck = true;
                Debug.Log("Internet connection is available");
            }
            else if (Time.time - pingStartTime < waitingTime)
            {
                stopCheck = false;
            }
            else
            {
                mInternetStatus = InternetStatus.NotAvailable;
                Debug.Log("No Internet connection 222222 " + System.DateTime.Now.ToString());
                stopCheck = true;
            }

            if (stopCheck)
            {
                // Releasing the ping stops further checks until the next PingStart.
                ping.DestroyPing();
                ping = null;
            }
        }
    }
}

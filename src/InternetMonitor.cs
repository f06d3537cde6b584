/*
 * Polls Application.internetReachability and keeps INTERNET_UP or INTERNET_DOWN, logging each
 * change; any reachable kind, carrier or local network, counts as up. The first poll runs in
 * Awake, so INTERNET_UNKNOWN is only seen before that.
 */
using UnityEngine;

/// <summary>
/// Keeps InternetStatus from the device's reachability, read at start and again every
/// poll interval.
/// </summary>
public class InternetMonitor : CalletorSingleton<InternetMonitor>
{
    [SerializeField] private float _PollInterval = 1.0f;

    private eInternetStatus mInternetStatus = eInternetStatus.INTERNET_UNKNOWN;
    private float mTimeToPoll;

    public eInternetStatus InternetStatus => mInternetStatus;

    protected override void Awake()
    {
        base.Awake();
        Poll();
    }

    private void Update()
    {
        mTimeToPoll -= Time.deltaTime;
        if (mTimeToPoll <= 0.0f)
        {
            Poll();
        }
    }

    private void Poll()
    {
        // The countdown restarts from the full interval, so time overshot past zero in a frame is
        // dropped, not carried over.
        mTimeToPoll = _PollInterval;

        eInternetStatus status = Application.internetReachability == NetworkReachability.NotReachable
            ? eInternetStatus.INTERNET_DOWN
            : eInternetStatus.INTERNET_UP;

        if (status != mInternetStatus)
        {
            DebugUtils.Log(MessageFilter.Network, "Internet status " + mInternetStatus + " -> " + status);
            mInternetStatus = status;
        }
    }
}

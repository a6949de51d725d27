// Stand-in for the analytics service: logs each screen view instead of sending it.
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
    public void LogScreenView(string screenName)
    {
        Debug.Log("ANALYTICS: screen view " + screenName);
    }
}

/*
 * Starts the Unity Analytics SDK with a project ID when this object starts.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour
{

    void Start()
    {
        //Initialize the SDK
        UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_PROJECT_ID");
    }

}

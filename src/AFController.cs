/*
 * Sends install and in-app event tracking to the AppsFlyer Android library through Unity's Java
 * bridge. initialSDK sets the key, starts tracking on the current activity, then reports a Login
 * event through SendEvent.
 */
using UnityEngine;

public class AFController : MonoBehaviour {

	static string AF_Key = "YOUR_APPSFLYER_DEV_KEY";

	public static void initialSDK ()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.appsflyer.AppsFlyerLib"); 

		jc.CallStatic ("setAppsFlyerKey", AF_Key);
		jc.CallStatic ("sendTracking", AndroidSystem.currentActivity);
		// The Login event goes out right after sendTracking, so each SDK start also counts as a
		// login.
		SendEvent ("Login", string.Empty);
	}
	
	public static void SendEvent(string key,string value)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.appsflyer.AppsFlyerLib"); 
		
		jc.CallStatic ("sendTrackingWithEvent", AndroidSystem.currentActivity, key, value);

		UnityEngine.Debug.Log ("AppsFlyer send event");

	}
}

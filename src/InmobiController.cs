/*
 * Calls the InMobi Android library through Unity's Java bridge: initialSDK initializes it with the
 * app ID on the current activity, and SendEvent passes a key/value pair to a static method on
 * IMBanner.
 */
using UnityEngine;

public class InmobiController {

	static string Inmobi_Id = "YOUR_INMOBI_APP_ID";

	public static void initialSDK ()
	{
		UnityEngine.Debug.Log ("inmobi init");
		AndroidJavaClass jc = new AndroidJavaClass("com.inmobi.commons.InMobi"); 
		jc.CallStatic ("initialize", AndroidSystem.currentActivity, Inmobi_Id);
	}
	
	public static void SendEvent(string key,string value)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.inmobi.monetization.IMBanner"); 
		
		jc.CallStatic ("sendTrackingWithEvent", AndroidSystem.currentActivity, key, value);
		
		UnityEngine.Debug.Log ("AppsFlyer send event");
		
	}
}

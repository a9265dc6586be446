/*
 * Bridges Unity C# to an Android Java banner-ad wrapper through JNI. Setup creates the shared
 * handle to the Java wrapper class and calls its static setup with the ad ID. It then queues a
 * UI-thread task that caches the wrapper's static adView object. loadAdRequest, SetX and SetY also
 * run on the UI thread and act on that cached view, while Show and Hide call the class's static
 * setVisible directly. AdSize exposes the Java BANNER constant.
 */
using System;
using UnityEngine;


public class AndroidAdmob
{
    public const string Package ="com.lantevan.unityadmobwrapper";

    private static AndroidJavaClass _wrapper;
    private static AndroidJavaObject _admobView;


    static Action rw;

    public static void Setup(string AdID)
    {
        _wrapper = new AndroidJavaClass(Package+".UnityAdmobWrapper");

        _wrapper.CallStatic("setup", AdID);

        // The view is read only after the static setup call, so the Java side has had the chance
        // to create it.
        RunOnUiThread(() => 
            {
                _admobView = _wrapper.GetStatic<AndroidJavaObject>("adView");
            });
    }

    public static void loadAdRequest(string testDevice = null)
    {
        RunOnUiThread(() =>
            {
                // Null here means Setup was not called or the Java field was null when read; the
                // request is dropped with a warning.
                if(_admobView == null)
                {       
                    Debug.LogWarning("Admob do not setup successfully.");
                    return;
                }
                
                // The using block frees the local Java reference once loadAd has been handed the
                // request.
                using (var adRequest = new AndroidJavaObject("com.google.ads.AdRequest")){

                    // Null or empty skips test-device registration, so a plain live request is
                    // sent.
                    if (!string.IsNullOrEmpty(testDevice))
                    {
                        adRequest.Call<AndroidJavaObject>("addTestDevice", testDevice);
                    }

                    _admobView.Call("loadAd", adRequest);   
                }
            });
    }

    /// <summary>
    /// Looks up the current activity on every call and releases both references once the runnable
    /// is posted.
    /// </summary>
    private static void RunOnUiThread(Action onRun)
    {
        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            activity.Call("runOnUiThread", new AndroidJavaRunnable(onRun.Invoke));
        }
    }

    public static void SetX(float x)
    {
        RunOnUiThread(() =>
            {
                if (_admobView == null)
                {       
                    Debug.LogWarning("Admob do not setup successfully.");
                    return;
                }
                
                _admobView.Call("setX", x);
            });
    }

    public static void SetY(float y)
    {
        RunOnUiThread(() =>
            {
                if (_admobView == null)
                {       
                    Debug.LogWarning("Admob do not setup successfully.");
                    return;
                }
                
                _admobView.Call("setY", y);
            });
    }

    public static void Show()
    {
        // Show and Hide run on the calling thread and check only the class handle, not the cached
        // view.
        if (_wrapper == null)
        {       
            Debug.LogWarning("Admob do not setup successfully.");
            return;
        }

        _wrapper.CallStatic("setVisible", true);
    }

    public static void Hide()
    {
        if (_wrapper == null)
        {
            Debug.LogWarning("Admob do not setup successfully.");
            return;
        }

        _wrapper.CallStatic("setVisible", false);
    }
}

public static class AdSize
{
    private static AndroidJavaClass _adSizeClazz;

    static AdSize()
    {
        // Runs once, on first use of AdSize.
        _adSizeClazz = new AndroidJavaClass(AndroidAdmob.Package+".AdSize");
    }

    public static AndroidJavaObject BANNER
    {
        get
        {
            return _adSizeClazz.GetStatic<AndroidJavaObject>("BANNER");
        }
    }
}

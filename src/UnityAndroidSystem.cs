/*
 * Wraps a Java helper class and the Unity player activity behind static members. The static
 * constructor caches both and registers two AndroidJavaProxy listeners with the activity. Those
 * listeners forward Java activity-result and new-intent callbacks into the static onActivityResult
 * and onNewIntent events. isInstalled and osVersion query the helper statically and fall back to
 * false and 0 when its handle is null. A lazily created full wake lock backs the screen-awake
 * pair. TestStartActivityForResult launches a contact picker whose result returns through the same
 * listener path.
 */
using UnityEngine;
using System;

public class AndroidSystem
{
    static AndroidJavaClass _clazz;
    static AndroidJavaObject _activity;

    public AndroidSystem(){}

    static AndroidJavaObject _wakeLock;

    public static event Action<int, int, AndroidJavaObject> onActivityResult;
    /// <summary>
    /// Created on first access and then reused, so acquire and release always act on the same lock.
    /// </summary>
    static AndroidJavaObject wakeLock
    {
        get
        {
            if (_wakeLock == null)
            {
                // POWER_SERVICE is read as a static Context constant through the activity object.
                using (AndroidJavaObject wakeLockService = currentActivity.Call<AndroidJavaObject>("getSystemService", currentActivity.GetStatic<string>("POWER_SERVICE")))
                    _wakeLock = wakeLockService.Call<AndroidJavaObject>("newWakeLock", new AndroidJavaClass("android.os.PowerManager").GetStatic<int>("FULL_WAKE_LOCK"), "My Lock");
                
            }
            
            return _wakeLock;
            
        }
    }

    public static event Action<AndroidJavaObject> onNewIntent;

    static AndroidSystem()
    {
        _clazz = new AndroidJavaClass("com.lantevan.unityandroidsystem.UnityAndroidSystem");
        
        using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            _activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            // The delegates passed here are the private forwarders below, so Java callbacks reach
            // the public events.
            _activity.Call("setActivityResultListener", new ActivityResultListener(OnActivityResult));

            _activity.Call("setNewIntentListener", new AndroidNewIntentListener(OnNewIntent));

        }   
        
    }


    public static AndroidJavaObject currentActivity
    {
        get
        {
            return _activity;
        }
    }

    public static bool isInstalled (string packageName)
    {
        if (_clazz == null)
            return false;
        return _clazz.CallStatic<bool> ("isInstalled", packageName);
    }
    
    public static int osVersion
    {
        get
        {
            if (_clazz == null)
                return 0;
            return _clazz.CallStatic<int>("osVersion");
        }
    }
    
    
    public static void AquireScreenAwake ()
    {
        // Each call acquires again; nothing here limits repeated acquisition.
        wakeLock.Call ("acquire");
    }
    
    public static void ReleaseScreenAwake ()
    {

        // Android throws when releasing a wake lock that is not held, so release is skipped in
        // that case.
        if (wakeLock.Call<bool>("isHeld"))
        {
            wakeLock.Call ("release");
        }
    }

    public static void RunOnUiThread(Action onRun)
    {
        // Uses the activity cached by the static constructor instead of looking it up again.
        currentActivity.Call("runOnUiThread",new AndroidJavaRunnable(onRun.Invoke));
    }

    public static void TestStartActivityForResult()
    {
        AndroidJavaClass Intent = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject ACTION_PICK = Intent.GetStatic<AndroidJavaObject>("ACTION_PICK");
        AndroidJavaClass ContactsContract_Contacts = new AndroidJavaClass("android.provider.ContactsContract$Contacts");
        AndroidJavaObject CONTENT_URI = ContactsContract_Contacts.GetStatic<AndroidJavaObject>("CONTENT_URI");
        
        
        
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent",ACTION_PICK,CONTENT_URI);
        // Request code 2 comes back as requestCode in onActivityResult, so subscribers can match
        // this picker's result on it.
        _activity.Call("startActivityForResult",intent,2);
    }




    static void OnActivityResult(int requestCode, int resultCode, AndroidJavaObject intentData)
    {
        // With no subscribers the callback is silently dropped.
        if (onActivityResult != null)
        {
            onActivityResult (requestCode, resultCode, intentData);
        }
    }
   
    static void OnNewIntent(AndroidJavaObject intent)
    {
        if (onNewIntent != null)
        {
            onNewIntent(intent);
        }
    }
}

/// <summary>
/// Implements the named Java listener interface; the proxy dispatches Java calls to the C# method
/// with the same name, so onActivityResult must keep that spelling and signature.
/// </summary>
public class ActivityResultListener : AndroidJavaProxy
{
    Action<int, int, AndroidJavaObject> _onActivityResult;

    public ActivityResultListener (Action<int, int, AndroidJavaObject> onActivityResult):base("com.lantevan.unityandroidsystem.UnityAndroidSystem$IOnActivityResultListener")
    {
        _onActivityResult = onActivityResult;
    }

    void onActivityResult (int requestCode, int resultCode, AndroidJavaObject intentData)
    {
        _onActivityResult (requestCode, resultCode, intentData);
    }
}

/// <summary>
/// Same proxy pattern for the new-intent interface; onNewIntent's name must match the Java method.
/// </summary>
public class AndroidNewIntentListener : AndroidJavaProxy
{
    Action<AndroidJavaObject> _onNewIntent;
    
    public AndroidNewIntentListener (Action<AndroidJavaObject> onNewIntent):base("com.lantevan.unityandroidsystem.UnityAndroidSystem$IOnNewIntent")
    {
        _onNewIntent = onNewIntent;
    }
    
    void onNewIntent (AndroidJavaObject intent)
    {
        _onNewIntent (intent);
    }
}

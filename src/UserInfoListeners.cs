/*
 * Static event hub for account changes. Each raise method invokes its event only when at least one
 * handler is subscribed, so raising with no subscribers does nothing. The Facebook-bound and
 * logout events are subscribed by RegistView, UserInfoWindowControl and Warning in Awake and
 * removed in OnDestroy.
 */
using UnityEngine;
using System;
public class UserInfoListeners {

    private static bool _isBindFacebook = false;
    
    /// <summary>
    /// Raised after a Facebook account is bound; subscribers hide warnings or switch to the
    /// connected button.
    /// </summary>
    public static event System.Action delegateUserinfoChange;
    
    public static void ChangeUserinfo()
    {
        if (delegateUserinfoChange != null)
        {
            // The bound flag is set only when a handler is present.
            _isBindFacebook = true;
            delegateUserinfoChange();
        }
    }

    /// <summary>
    /// Raised on Facebook logout; subscribers show the login warning and restore the disconnected
    /// button.
    /// </summary>
    public static event System.Action delegateUserLogoutFB;
    
    public static void LogoutFB()
    {
        // Sets facebookLogin to 0 also with no handler, and before the handlers run, so they see
        // the logged-out state.
        NetWorkData.facebookLogin = 0;
        if (delegateUserLogoutFB != null)
        {
            delegateUserLogoutFB();
        }
    }

    public static event System.Action delegateGooglePlusLogon;
    
    public static void GooglePlusLogon()
    {
        if (delegateGooglePlusLogon != null)
        {
            delegateGooglePlusLogon();
        }
    }

    public static event System.Action delegateGooglePlusLogout;
    
    public static void GooglePlusLogout()
    {
        if (delegateGooglePlusLogout != null)
        {
            delegateGooglePlusLogout();
        }
    }

    public static event System.Action delegateAmazonLogon;
    
    public static void AmazonLogon()
    {
        if (delegateAmazonLogon != null)
        {
            delegateAmazonLogon();
        }
    }

    public static event System.Action delegateAmazonLogout;
    
    public static void AmazonLogout()
    {
        if (delegateAmazonLogout != null)
        {
            delegateAmazonLogout();
        }
    }
}

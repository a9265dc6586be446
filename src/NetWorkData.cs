using System.Collections.Generic;
using UnityEngine;
using com.lantevan.Friend;

/// <summary>
/// Account state shared by the sign-in flows and the server requests.
/// </summary>
public static class NetWorkData
{
    /// <summary>
    /// 1 when the Facebook account is bound and logged in, else 0 (kept in PlayerPrefs, so the next
    /// start logs in through Facebook); the same for the others.
    /// </summary>
    public static int facebookLogin
    {
        get { return PlayerPrefs.GetInt("facebookLogin", 0); }
        set { PlayerPrefs.SetInt("facebookLogin", value); PlayerPrefs.Save(); }
    }
    public static int googleLogin;
    public static int amazonLogin;

    public static string fbUserid;
    public static string FBName;
    public static int facebookLastLogonDay;
    public static Texture2D FBImage;

    /// <summary>
    /// The Facebook friends sent with the next bind or friends update.
    /// </summary>
    public static RequestUpdateFBFriends UpdateFBFriends;

    /// <summary>
    /// The friends who play the game, from the server's last friends answer.
    /// </summary>
    public static List<Friend> BattleCompanionFriends = new List<Friend>();
}

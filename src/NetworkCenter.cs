using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LitJson;
using com.lantevan.Friend;
using com.lantevan.glp;
using com.lantevan.iap;
using com.lantevan.logon;
using com.lantevan.mission;
using com.lantevan.proto;
using com.lantevan.shop;
using com.lantevan.title;
using com.lantevan.zet.data;

/// <summary>
/// Talks to the game server: each request is posted as JSON (WWW) and its callback runs on the
/// main thread with the answer. A failed request tells the player and
/// does not call back.
/// </summary>
public static class NetworkCenter
{
    private static string ServerUrl
    {
        get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8090/"; }
    }

    /// <summary>
    /// Logs in with the player's guid, or with the Facebook id when facebook (the server then
    /// answers the account bound to it); keeps the account's guid and user id.
    /// </summary>
    public static void Login(Action callback, bool guest, bool facebook, bool showMask)
    {
        var req = new { Guid = GameGlobal.Guid, Guest = guest, FbUserId = facebook ? NetWorkData.fbUserid : null, NickName = UserInformation.nickName };
        Post<LogonResponse>("login", req, showMask, resp => {
            GameGlobal.Guid = resp.Guid;
            GameGlobal.FeedbackId = resp.UserId;
            Call(callback);
        });
    }

    /// <summary>
    /// Loads the player's data stored on the server (the account's name) into UserInformation,
    /// and today's daily tasks.
    /// </summary>
    public static void InitialGameData(Action callback, bool showMask)
    {
        Post<UserData>("gamedata", new { Guid = GameGlobal.Guid }, showMask, data => {
            UserInformation.nickName = data.NickName;
            NoticeAndActivityData.dailyTaskList = data.DailyTasks;
            Call(callback);
        });
    }

    /// <summary>
    /// Binds a Facebook (or Google) account and its friends to the player's guid.
    /// </summary>
    public static void BindAccount(string accountId, bool facebook, Action callback)
    {
        var req = new BindAccountRequest { Guid = GameGlobal.Guid, AccountId = accountId, Facebook = facebook, Friends = NetWorkData.UpdateFBFriends };
        Post<ResponseUpdateFBFriends>("bind", req, false, resp => {
            if (facebook)
            {
                GameGlobal.dictionaryFBtoGuid[accountId] = GameGlobal.Guid;
                PlayerPrefs.SetString("FBtoGuid", JsonMapper.ToJson(GameGlobal.dictionaryFBtoGuid));
                FacebookManager.instance.facebookId = accountId;
            }
            else
            {
                NetWorkData.googleLogin = 1;
            }
            SetFriends(resp.Friends);
            Call(callback);
        });
    }

    public static void UpdateFBFriends(Action callback)
    {
        Post<ResponseUpdateFBFriends>("friends", new { Guid = GameGlobal.Guid, Friends = NetWorkData.UpdateFBFriends }, false, resp => {
            SetFriends(resp.Friends);
            Call(callback);
        });
    }

    public static void RequestWinBattle(int taskId, bool isWin, FinishRequestData data)
    {
        var req = new WinBattleRequest { Guid = GameGlobal.Guid, TaskId = taskId, Win = isWin, Data = data };
        Post<Result>("battle", req, false, null);
    }

    public static void VerifyConsume(List<VerifyPara> paras, Action<VerifyResult> callback)
    {
        Post("verify", new { Guid = GameGlobal.Guid, Receipts = paras }, false, callback);
    }

    public static void VerifyConsumeAmazon(List<VVerifyAmazon> paras, Action<VerifyResult> callback)
    {
        Post("verifyamazon", new { Guid = GameGlobal.Guid, Receipts = paras }, false, callback);
    }

    private static void SetFriends(List<FriendInfo> friends)
    {
        NetWorkData.BattleCompanionFriends.Clear();
        foreach (FriendInfo info in friends)
        {
            NetWorkData.BattleCompanionFriends.Add(new Friend { info = info, facebookImageUrl = info.ImageUrl });
        }
    }

    private static void Call(Action callback)
    {
        if (callback != null)
        {
            callback();
        }
    }

    private static void Post<T>(string path, object request, bool showMask, Action<T> onAnswer)
    {
        if (showMask)
        {
            NetWorkMask.Show();
        }
        var headers = new Dictionary<string, string> { { "Content-Type", "application/json" } };
        WWW www = new WWW(ServerUrl + path, Encoding.UTF8.GetBytes(JsonMapper.ToJson(request)), headers);
        MainThreadRunner.RunCoroutine(Answer(www, onAnswer));
    }

    private static IEnumerator Answer<T>(WWW www, Action<T> onAnswer)
    {
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("network error " + www.url + ": " + www.error);
            NetWorkMask.Hide();
            ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.NETWORK_ERROR, null);
            yield break;
        }
        if (onAnswer != null)
        {
            onAnswer(JsonMapper.ToObject<T>(www.text));
        }
    }
}

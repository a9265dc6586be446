// Stand-in for the Facebook SDK (FB, FB.Canvas, FBResult, Facebook.*): logs in as FB_USER_ID, answers the graph from FB_GRAPH_DIR files.
using System;
using System.Collections.Generic;
using System.IO;
using Facebook;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod
    {
        GET
    }

    public delegate void FacebookDelegate(FBResult result);
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
}

public class FBResult
{
    public FBResult(string text)
    {
        Text = text;
    }

    public string Text { get; private set; }
    /// <summary>Graph answers here are text only, so there is never a picture.</summary>
    public Texture2D Texture { get { return null; } }
}

public static class FB
{
    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; } = "";

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        Print("Init()");
        if (onInitComplete != null)
        {
            onInitComplete();
        }
    }

    public static void ActivateApp()
    {
        Print("ActivateApp()");
    }

    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        Print("Login(" + scope + ")");
        string id = Environment.GetEnvironmentVariable("FB_USER_ID");
        // No login dialog opens: the login succeeds only when FB_USER_ID is set and not empty, and
        // that value becomes UserId.
        IsLoggedIn = !string.IsNullOrEmpty(id);
        UserId = IsLoggedIn ? id : "";
        Answer(callback, IsLoggedIn ? new FBResult("{\"is_logged_in\":true,\"user_id\":\"" + id + "\"}")
            : new FBResult("{\"is_logged_in\":false}"));
    }

    public static void Logout()
    {
        Print("Logout()");
        IsLoggedIn = false;
        UserId = "";
    }

    /// <summary>Answers "/me/friends?fields=x" with the file "me_friends.json" in FB_GRAPH_DIR (default ./fbgraph).</summary>
    public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        Print("API(" + query + ", " + method + ")");
        Answer(callback, Graph(query));
    }

    public static void PublishInstall(FacebookDelegate callback = null)
    {
        Print("PublishInstall()");
        Answer(callback, new FBResult(""));
    }

    /// <summary>A feed post is the graph path "&lt;toId or me&gt;/feed", answered like API.</summary>
    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
        string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
        string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
        FacebookDelegate callback = null)
    {
        Print("Feed(" + toId + ", " + link + ", " + linkName + ")");
        Answer(callback, Graph((string.IsNullOrEmpty(toId) ? "me" : toId) + "/feed"));
    }

    public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
        int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        Print("AppRequest(" + message + ")");
        // No request dialog opens and no recipients are picked; the callback gets empty text at
        // once.
        Answer(callback, new FBResult(""));
    }

    public static class Canvas
    {
        public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null,
            int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null,
            FacebookDelegate callback = null)
        {
            Print("Canvas.Pay(" + product + ", " + action + ", " + quantity + ")");
            // No payment dialog opens and nothing is charged; the callback gets empty text at
            // once, with no order data.
            Answer(callback, new FBResult(""));
        }
    }

    static FBResult Graph(string query)
    {
        string name = query.Split('?')[0].Trim('/').Replace('/', '_') + ".json";
        string path = Path.Combine(Environment.GetEnvironmentVariable("FB_GRAPH_DIR") ?? "fbgraph", name);
        // A path with no file answers empty text rather than a Graph API error.
        return new FBResult(File.Exists(path) ? File.ReadAllText(path) : "");
    }

    static void Answer(FacebookDelegate callback, FBResult result)
    {
        if (callback != null)
        {
            callback(result);
        }
    }

    static void Print(string call)
    {
        EngineHost.Output("FB." + call);
    }
}

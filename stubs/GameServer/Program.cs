// Stand-in for the game's server: answers NetworkCenter's JSON requests and IAPHelper's receipt checks on loopback HTTP and prints each one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>
/// Serves one loopback HTTP request at a time and keeps accounts in memory in _players, keyed by
/// guid, so they last only while the process runs. Receipt paths are answered straight from the
/// URL. Any other path is parsed as a JSON object and passed to Answer, which first finds or
/// creates the sender's account, numbered 10000 plus the count of earlier accounts. An unknown path
/// makes Answer return null, which is sent as Ok false with status 404. A failure while parsing or
/// answering is sent as Ok false with status 400.
/// </summary>
class Player
{
    public string Guid;
    public int UserId;
    public string NickName, FbUserId, GoogleId;
}

static class Program
{
    static readonly Dictionary<string, Player> _players = new Dictionary<string, Player>();

    static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "8090";
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("game server listening on http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            string path = ctx.Request.Url.AbsolutePath.Trim('/');
            string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            string[] receipt = path.Split('/');
            int status = 200;
            object answer;
            try
            {
                if (receipt[0] == "buy" || receipt[0] == "used")
                {
                    // IAPHelper's receipt check (IAP_VERIFY_URL): buy|used/<json>/<signature>; a non-empty signature is valid.
                    Console.WriteLine(WebUtility.UrlDecode(path));
                    answer = new { result = receipt.Length == 3 && receipt[2] != "" };
                }
                else
                {
                    JsonObject req = JsonNode.Parse(body).AsObject();
                    Console.WriteLine(path + " " + string.Join(" ", req.Select(f => f.Key + "=" + (f.Value == null ? "null" : f.Value.ToJsonString()))));
                    answer = Answer(path, req);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(path + " bad request: " + e.Message);
                answer = new { Ok = false };
                status = 400;
            }
            if (answer == null)
            {
                answer = new { Ok = false };
                status = 404;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    static object Answer(string path, JsonObject req)
    {
        string guid = (string)req["Guid"] ?? Guid.NewGuid().ToString();
        string fbId = path == "login" ? (string)req["FbUserId"] : null;
        // A Facebook login finds the account bound to that Facebook user, else the guid's own.
        Player p = _players.Values.FirstOrDefault(x => fbId != null && x.FbUserId == fbId);
        if (p == null && !_players.TryGetValue(guid, out p))
        {
            p = _players[guid] = new Player { Guid = guid, UserId = 10000 + _players.Count, NickName = "" };
        }
        switch (path)
        {
            case "login":
                // The sender's own account takes the name sent; another account keeps its own.
                if (p.NickName == "" || p.Guid == guid)
                {
                    p.NickName = (string)req["NickName"] ?? "";
                }
                return new { Ok = true, p.Guid, p.UserId };
            case "gamedata":
                return new { p.NickName, DailyTasks = DailyTasks() };
            case "bind":
                if ((bool)req["Facebook"])
                {
                    p.FbUserId = (string)req["AccountId"];
                }
                else
                {
                    p.GoogleId = (string)req["AccountId"];
                }
                return new { Ok = true, Friends = Friends(req["Friends"]) };
            case "friends":
                return new { Ok = true, Friends = Friends(req["Friends"]) };
            case "battle":
                JsonNode d = req["Data"];
                if (d == null)
                {
                    return new { Ok = false };
                }
                int kills = (int)d["ZombieKills"];
                // The client's checksum: byte sum of kills, combo, hit rate and ultra skills.
                bool ok = (kills + (int)d["ComboCount"] + (int)d["HitRate"] + (int)d["UltraSkillCount"]) % 256 == (int)d["CheckSum"];
                return new { Ok = ok };
            case "verify":
                return new { Ok = true, Valid = Receipts(req, "Signature") };
            case "verifyamazon":
                return new { Ok = true, Valid = Receipts(req, "ReciptID") };
        }
        return null;
    }

    /// <summary>Today's daily tasks, one a TaskType in type order (ids of the game's DailyTasks table); the kill and cost tasks change by day.</summary>
    static List<object> DailyTasks()
    {
        int day = DateTime.Today.DayOfYear;
        return new[] { 101 + day % 4, 201 + day % 2, 301, 401, 501 }.Select(id => (object)new { TaskID = id, CurrentValue = 0, HasClaimed = false }).ToList();
    }

    /// <summary>The sent friends who play the game: those bound to a player here.</summary>
    static List<object> Friends(JsonNode f)
    {
        var list = new List<object>();
        JsonArray ids = f == null ? null : f["FbIDs"] as JsonArray;
        for (int i = 0; ids != null && i < ids.Count; i++)
        {
            Player friend = _players.Values.FirstOrDefault(x => x.FbUserId == (string)ids[i]);
            if (friend != null)
            {
                list.Add(new { UserId = friend.UserId.ToString(), ImageUrl = (string)f["ImageUrls"][i] });
            }
        }
        return list;
    }

    static List<bool> Receipts(JsonObject req, string field)
    {
        return ((JsonArray)req["Receipts"]).Select(r => !string.IsNullOrEmpty((string)r[field])).ToList();
    }
}

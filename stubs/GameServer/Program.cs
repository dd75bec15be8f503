// Stand-in for the game's server, not a rebuild of it: one game kept in memory, seeded from a JSON file, so the client can run.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

// One request as a handler sees it: the request JSON (the `str` parameter), the other query values, the session's account.
class Req
{
    public JsonObject Json;
    public NameValueCollection Query;
    public JsonObject Account;
}

static partial class Program
{
    static int port;
    static JsonObject state;
    static readonly Dictionary<string, JsonObject> sessions = new Dictionary<string, JsonObject>();
    static readonly Dictionary<string, byte[]> zips = new Dictionary<string, byte[]>();
    static readonly JsonArray rescs = new JsonArray();
    static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    static void Main(string[] args)
    {
        port = int.Parse(args[0]);
        state = JsonNode.Parse(File.ReadAllText(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "seed.json"))).AsObject();
        foreach (JsonNode name in state["packages"].AsArray())
            BuildPackage((string)name);
        // Each area's routes stand in a file of their own, in a dictionary named <area>Routes.
        foreach (FieldInfo field in typeof(Program).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            if (field.Name.EndsWith("Routes") && field.GetValue(null) is Dictionary<string, Func<Req, object>> more)
                foreach (KeyValuePair<string, Func<Req, object>> route in more)
                    routes.Add(route.Key, route.Value);
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            byte[] body;
            try { body = Handle(ctx.Request); }
            catch (Exception e) { body = Encoding.UTF8.GetBytes(Err(1, e.Message).ToJsonString(json)); }
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(body);
            ctx.Response.Close();
        }
    }

    // Route = the path without its first segment ("sanguoMain"/"sanguo"), ";jsessionid=...", empty segments and ".do".
    static byte[] Handle(HttpListenerRequest request)
    {
        string path = request.RawUrl.Split('?')[0];
        string sessionId = null;
        int i = path.IndexOf(";jsessionid=");
        if (i >= 0)
        {
            sessionId = path.Substring(i + ";jsessionid=".Length);
            path = path.Substring(0, i);
        }
        string[] segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        if (segments.Length == 1 && segments[0] == "state")
            return Encoding.UTF8.GetBytes(state.ToJsonString(json));
        string route = string.Join("/", segments.Skip(1));
        if (route.EndsWith(".do"))
            route = route.Substring(0, route.Length - 3);
        Console.WriteLine(route + " " + request.QueryString["str"]);

        object reply;
        if (!routes.TryGetValue(route, out Func<Req, object> handler))
            reply = Err(1, "unknown route " + route);
        else if (!openRoutes.Contains(route) && (sessionId == null || !sessions.ContainsKey(sessionId)))
            reply = Err(100, "登录已失效，请重新登录");
        else
        {
            string str = request.QueryString["str"];
            reply = handler(new Req
            {
                Json = string.IsNullOrEmpty(str) ? new JsonObject() : JsonNode.Parse(str).AsObject(),
                Query = request.QueryString,
                Account = sessionId == null ? null : sessions.GetValueOrDefault(sessionId)
            });
        }
        return reply as byte[] ?? Encoding.UTF8.GetBytes(((JsonNode)reply).ToJsonString(json));
    }

    static JsonObject Ok(JsonNode data)
    {
        return new JsonObject { ["errCode"] = 0, ["errMsg"] = "", ["data"] = data };
    }

    static JsonObject Err(int code, string msg)
    {
        return new JsonObject { ["errCode"] = code, ["errMsg"] = msg };
    }

    // The player-update reply (Message.PlayerUpdateData, read by UpdatePlayer): data.player holds only the named fields;
    // a route that changes heroes, props, equipment or formations adds those lists to data.
    static JsonObject PlayerUpdate(JsonObject account, params string[] fields)
    {
        JsonObject player = new JsonObject();
        foreach (string f in fields)
            player[f] = account["player"][f]?.DeepClone();
        return Ok(new JsonObject { ["player"] = player });
    }

    // Takes n of a player field (silver, gold, honor, vitality, taskPoint, ...) if the player has that much.
    static bool Spend(JsonObject account, string field, int n)
    {
        int have = (int?)account["player"][field] ?? 0;
        if (have < n)
            return false;
        account["player"][field] = have - n;
        return true;
    }

    // Adds n (takes, if n < 0) of a prop or an equipment by its code: list is "props" or "equips". Returns the entry,
    // as the client's PlayerProp / PlayerEquip.
    static JsonObject AddItem(JsonObject account, string list, string code, int n)
    {
        string key = list == "props" ? "prop" : "equip";
        JsonObject item = account[list].AsArray().Select(i => i.AsObject()).FirstOrDefault(i => (string)i[key + "Code"] == code);
        if (item == null)
        {
            item = new JsonObject { ["player" + char.ToUpper(key[0]) + key.Substring(1) + "Id"] = NewId(), [key + "Code"] = code, ["num"] = 0 };
            account[list].AsArray().Add(item);
        }
        item["num"] = (int)item["num"] + n;
        return item;
    }

    static int NewId()
    {
        int id = (int)state["nextId"];
        state["nextId"] = id + 1;
        return id;
    }

    static JsonObject FindAccount(string field, string value)
    {
        return state["accounts"].AsArray().Select(a => a.AsObject()).FirstOrDefault(a => value != null && (string)a[field] == value);
    }

    static JsonObject NewAccount(string channelUId)
    {
        JsonObject account = new JsonObject
        {
            ["passportId"] = NewId().ToString(), ["channelUId"] = channelUId, ["player"] = null,
            ["heros"] = new JsonArray(), ["props"] = new JsonArray(), ["equips"] = new JsonArray(), ["formations"] = new JsonArray(),
            ["guildSkillsList"] = new JsonObject()
        };
        state["accounts"].AsArray().Add(account);
        return account;
    }

    // MD5 hex as the client writes it (DownloadResources.getFileHash): two lowercase digits a byte.
    static string Md5(byte[] bytes)
    {
        return Convert.ToHexStringLower(MD5.HashData(bytes));
    }

    // packages/<name>/ -> <name>.zip: its files plus the manifest <name>.txt, a JSON list of {file, md5}.
    static void BuildPackage(string name)
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "packages", name);
        JsonArray manifest = new JsonArray();
        MemoryStream stream = new MemoryStream();
        byte[] text;
        using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
        {
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                string entry = Path.GetRelativePath(dir, file).Replace('\\', '/');
                byte[] bytes = File.ReadAllBytes(file);
                using (Stream s = zip.CreateEntry(entry).Open())
                    s.Write(bytes);
                manifest.Add(new JsonObject { ["file"] = entry, ["md5"] = Md5(bytes) });
            }
            text = Encoding.UTF8.GetBytes(manifest.ToJsonString());
            using (Stream s = zip.CreateEntry(name + ".txt").Open())
                s.Write(text);
        }
        zips[name + ".zip"] = stream.ToArray();
        rescs.Add(new JsonObject
        {
            ["fileName"] = name + ".zip", ["fileMd5"] = Md5(text), ["fileSize"] = stream.Length, ["fileType"] = 0,
            ["fileVersion"] = (string)state["resVersion"]
        });
    }
}

// Test helper: starts the game server stand-in on a free loopback port and the game through the start, in processes of
// their own (the game keeps statics), and drives the game with the text screen's commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

public sealed class GameRun : IDisposable
{
    static readonly string Bin = AppContext.BaseDirectory;
    // Logs in the seeded account u1 and enters the main scene, with the day's activity page closed. The main page's second
    // bar (arena, instances, contests, guild, shop...) takes taps once btnChange has slid it in, and the first bar then none.
    public static readonly string[] ToMain = { "wait 3", "type inputNameObject/etUserName u1", "click btnLogin", "click btnCloseNotice",
        "click btnOpenGame", "wait 3", "click activityList/btnClose" };

    public static string[] Then(string[] first, params string[] more) { return first.Concat(more).ToArray(); }

    // The part of the screen after the last `show`.
    public static string Last(string screen) { return screen.Substring(screen.LastIndexOf("== ")); }

    public int Port { get; private set; }
    // More options of the game's start, such as "--sdk YiJie".
    public string Options = "";
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"), "data");
    Process server;

    // seedEdit changes a copy of the server's seed before the server starts.
    public GameRun(Action<JsonObject> seedEdit = null)
    {
        // A free port below the ephemeral range, where the game's own outgoing connections take theirs.
        for (Random random = new Random(); Port == 0; )
            try
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, random.Next(20000, 32000));
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            catch (SocketException) { }
        Directory.CreateDirectory(Data);
        string seed = Path.Combine(Bin, "seed.json");
        if (seedEdit != null)
        {
            JsonObject json = JsonNode.Parse(File.ReadAllText(seed)).AsObject();
            seedEdit(json);
            seed = Path.Combine(Data, "..", "seed.json");
            File.WriteAllText(seed, json.ToJsonString());
        }
        StartServer(seed);
    }

    public void StartServer(string seed = null)
    {
        server = Start("GameServer.dll", Port + " " + (seed ?? Path.Combine(Bin, "seed.json")), false);
        // Its first line says it listens; a connection made while HttpListener starts can crash it.
        if (server.StandardOutput.ReadLine() == null) throw new IOException("the server stand-in did not start");
        server.StandardOutput.ReadToEndAsync();
    }

    public void StopServer()
    {
        server.Kill();
        server.WaitForExit();
    }

    public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

    public JsonObject State
    {
        get { using (HttpClient client = new HttpClient()) return JsonNode.Parse(client.GetStringAsync(Url + "state").Result).AsObject(); }
    }

    // Runs the game with these commands (one a line) and returns what the screen printed.
    public string Play(params string[] commands)
    {
        using (Process game = Start("Game.dll", "--server " + Url + " --data " + Data + " --log off " + Options, true))
        {
            game.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            game.StandardInput.Close();
            string output = game.StandardOutput.ReadToEnd();
            game.WaitForExit();
            return output;
        }
    }

    // The game kept running, for tests that change the server between commands.
    public Screen Open() { return new Screen(Start("Game.dll", "--server " + Url + " --data " + Data + " --log off " + Options, true)); }

    public sealed class Screen : IDisposable
    {
        readonly Process game;
        readonly StringBuilder output = new StringBuilder();

        public Screen(Process game)
        {
            this.game = game;
            game.OutputDataReceived += (sender, e) => { lock (output) output.Append(e.Data).Append('\n'); };
            game.BeginOutputReadLine();
        }

        public void Do(params string[] commands)
        {
            foreach (string command in commands) game.StandardInput.WriteLine(command);
            game.StandardInput.Flush();
        }

        // What the next `show` prints, once the commands before it are done.
        public string Show()
        {
            int before = Text.Length;
            Do("show");
            for (int i = 0; i < 600 && Text.IndexOf("== ", before) < 0; i++) System.Threading.Thread.Sleep(100);
            System.Threading.Thread.Sleep(300);
            return Text.Substring(before);
        }

        string Text { get { lock (output) return output.ToString(); } }

        public void Dispose()
        {
            if (!game.HasExited) game.Kill();
            game.Dispose();
        }
    }

    static Process Start(string dll, string args, bool screen)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(Bin, dll) + "\" " + args)
        {
            RedirectStandardInput = screen,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
            UseShellExecute = false,
            WorkingDirectory = Bin,
        };
        return Process.Start(info);
    }

    public void Dispose()
    {
        if (!server.HasExited) StopServer();
        try { Directory.Delete(Path.Combine(Data, ".."), true); } catch (IOException) { }
    }
}

// Test helper: starts the game server stand-in on a free loopback port and the game through the start, in processes of
// their own (the game keeps statics), and drives the game with the text screen's commands.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

public sealed class GameRun : IDisposable
{
    static readonly string Bin = AppContext.BaseDirectory;
    public readonly int Port;
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"), "data");
    Process server;

    // seedEdit changes a copy of the server's seed before the server starts.
    public GameRun(Action<JsonObject> seedEdit = null)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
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
        using (HttpClient client = new HttpClient())
            for (int i = 0; ; i++)
                try { client.GetStringAsync(Url + "state").Wait(); return; }
                catch (Exception) { if (i > 100) throw; System.Threading.Thread.Sleep(100); }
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
        using (Process game = Start("Game.dll", "--server " + Url + " --data " + Data + " --log off", true))
        {
            game.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            game.StandardInput.Close();
            string output = game.StandardOutput.ReadToEnd();
            game.WaitForExit();
            return output;
        }
    }

    static Process Start(string dll, string args, bool screen)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(Bin, dll) + "\" " + args)
        {
            RedirectStandardInput = screen,
            RedirectStandardOutput = screen,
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

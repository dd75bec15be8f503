// The start: does Unity's part. It builds each scene's root objects from start/Scenes/<name>.scene (the prefab text
// form, one root a block, blocks split by "---"), runs frames, and is the text screen: one command a line on
// standard input (show, click PATH, type PATH TEXT, key NAME, wait SECONDS, quit).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;

namespace EngineHost
{
	public static class Program
	{
		static string server = "http://127.0.0.1:8080/";
		static string scene;
		static string sdk = "None";

		public static int Main(string[] args)
		{
			string data = Path.Combine(AppContext.BaseDirectory, "data"), first = "loading";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--server") server = args[i + 1].TrimEnd('/') + "/";
				else if (args[i] == "--data") data = args[i + 1];
				else if (args[i] == "--log") UnityEngine.Debug.quiet = args[i + 1] == "off";
				// As the editor opens a scene: that scene alone, e.g. the test scenes (TestFight, TestScript, ...).
				else if (args[i] == "--scene") first = args[i + 1];
				else if (args[i] == "--sdk") sdk = args[i + 1];
			}
			Console.OutputEncoding = Encoding.UTF8;
			Directory.CreateDirectory(data);
			Application.persistentDataPath = Path.GetFullPath(data);
			Application.streamingAssetsPath = "file://" + PackStreamingAssets(Path.Combine(Application.persistentDataPath, "..", "StreamingAssets"));
			Engine.SceneBuilder = Build;
			Engine.LoadLevel(first);
			Run(1);
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				if (!Command(line.Trim())) break;
			}
			return 0;
		}

		// Unity's build packs each folder of StreamingAssets into the zip the loading scene unpacks.
		static string PackStreamingAssets(string dir)
		{
			dir = Path.GetFullPath(dir);
			Directory.CreateDirectory(dir);
			foreach (string folder in Directory.GetDirectories(Path.Combine(AppContext.BaseDirectory, "StreamingAssets")))
			{
				string zip = Path.Combine(dir, Path.GetFileName(folder) + ".zip");
				File.Delete(zip);
				ZipFile.CreateFromDirectory(folder, zip, CompressionLevel.Optimal, true);
			}
			return dir;
		}

		static void Build(string name)
		{
			scene = name;
			string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".scene")).Replace("{server}", server).Replace("{sdk}", sdk);
			foreach (string block in text.Split(new[] { "\n---" }, StringSplitOptions.RemoveEmptyEntries))
			{
				GameObject template = Prefab.Parse(block.Split('\n'), name);
				Engine.Spawn(template, false);
			}
		}

		// Runs at least `frames` frames, then on until nothing has been in flight (a request, a tween, a scene load) for
		// five frames, a tenth of a second of rest (real time, so that the game's own threads, unzipping and file checks,
		// keep pace) and five frames more; up to ten seconds of game time, or the frames asked for if longer. A reply takes
		// no game time: frames wait for it (thirty seconds at most). So a run repeats, whatever the pace of the machine and
		// the server.
		static void Run(int frames)
		{
			float end = Engine.GameTime + Math.Max(10, frames * Engine.DeltaTime);
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			bool rested = false;
			for (int i = 0, quiet = 0; !Engine.QuitRequested && (i < frames || quiet < 5 || !rested); i++)
			{
				if (Engine.PendingRequests > 0 && clock.ElapsedMilliseconds < 30000)
				{
					System.Threading.Thread.Sleep(1);
					i--;
					quiet = 0;
					rested = false;
					continue;
				}
				Engine.Frame();
				System.Threading.Thread.Sleep(3);
				if (Engine.Busy) { quiet = 0; rested = false; }
				else quiet++;
				if (Engine.GameTime > end && (Engine.PendingRequests == 0 || clock.ElapsedMilliseconds > 30000)) break;
				if (quiet == 5 && !rested)
				{
					System.Threading.Thread.Sleep(100);
					rested = true;
					quiet = 0;
				}
			}
		}

		static bool Command(string line)
		{
			string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			try
			{
				switch (words[0])
				{
					case "quit": return false;
					case "show": Show(); return true;
					case "wait": Run(Math.Max(1, (int)(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) / Engine.DeltaTime))); return true;
					case "key":
						lock (Engine.Sync) Engine.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
						break;
					case "click":
						UICamera.Tap(Find(line.Substring(6).Trim()));
						break;
					case "type":
						Find(words[1]).GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
						break;
					default:
						Console.WriteLine("? commands: show, click PATH, type PATH TEXT, key NAME, wait SECONDS, quit");
						return true;
				}
			}
			catch (Exception e) when (!(e is OutOfMemoryException))
			{
				Console.WriteLine("! " + e.Message);
				return true;
			}
			Run(10);
			return true;
		}

		// Every active object in hierarchy order, with its path from the root.
		static List<KeyValuePair<string, GameObject>> Objects()
		{
			List<KeyValuePair<string, GameObject>> list = new List<KeyValuePair<string, GameObject>>();
			foreach (GameObject root in Engine.Roots) Walk(root, root.name, list);
			return list;
		}
		static void Walk(GameObject go, string path, List<KeyValuePair<string, GameObject>> list)
		{
			if (!go.activeSelf) return;
			list.Add(new KeyValuePair<string, GameObject>(path, go));
			foreach (Transform t in go.transform) Walk(t.gameObject, path + "/" + t.name, list);
		}

		// PATH is the whole path from the root, or any end of it that is unique.
		static GameObject Find(string path)
		{
			lock (Engine.Sync)
			{
				// PATH#N: the Nth of the objects PATH names, in the order `show` prints them (rows of a list share a name).
				int hash = path.LastIndexOf('#'), n = 0;
				if (hash > 0 && int.TryParse(path.Substring(hash + 1), out n)) path = path.Substring(0, hash);
				List<KeyValuePair<string, GameObject>> all = Objects();
				List<KeyValuePair<string, GameObject>> found = all.Where(o => o.Key == path).ToList();
				if (found.Count == 0) found = all.Where(o => o.Key.EndsWith("/" + path)).ToList();
				if (n > 0 ? n <= found.Count : found.Count == 1) return found[Math.Max(n, 1) - 1].Value;
				if (found.Count == 0) throw new ArgumentException("no active object " + path);
				throw new ArgumentException(path + " is not unique: " + string.Join(", ", found.Select(o => o.Key)));
			}
		}

		static void Show()
		{
			lock (Engine.Sync)
			{
				Console.WriteLine("== " + scene);
				foreach (KeyValuePair<string, GameObject> o in Objects())
				{
					List<string> parts = new List<string>();
					GameObject go = o.Value;
					UILabel label = go.GetComponent<UILabel>();
					UISprite sprite = go.GetComponent<UISprite>();
					UIButton button = go.GetComponent<UIButton>();
					UIInput input = go.GetComponent<UIInput>();
					UIToggle toggle = go.GetComponent<UIToggle>();
					if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) parts.Add("\"" + label.text.Replace("\n", "\\n") + "\"");
					if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) parts.Add("sprite=" + sprite.spriteName);
					if (button != null && button.enabled) parts.Add(button.isEnabled ? "[button]" : "[button, disabled]");
					if (input != null) parts.Add("input=\"" + input.value + "\"");
					if (toggle != null) parts.Add("toggle=" + (toggle.value ? "on" : "off"));
					if (parts.Count > 0) Console.WriteLine(o.Key + ": " + string.Join(" ", parts));
				}
			}
		}
	}
}

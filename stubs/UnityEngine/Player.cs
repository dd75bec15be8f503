// Stand-in for Unity's player services: Application, Time, Screen, Input, PlayerPrefs (a JSON file in
// persistentDataPath), Debug (stderr), WWW (real HTTP through HttpClient, file:// from disk), and the components
// that only hold settings here (Camera, Renderer, colliders, AudioSource), plus Android's Java bridge, which does
// nothing here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using EngineHost;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

	public enum KeyCode { None = 0, Escape = 27, A = 97, W = 119 }

	public class AsyncOperation : YieldInstruction { }

	public static class Application
	{
		public static string persistentDataPath = "";
		public static string streamingAssetsPath = "";
		public static bool isEditor = false;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate;

		// As in Unity, the level loads at the end of the frame.
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.LoadLevel(name);
			return new AsyncOperation();
		}
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.DeltaTime; } }
		public static float time { get { return Engine.GameTime; } }
		public static float realtimeSinceStartup { get { return Engine.GameTime; } }
	}

	public static class Screen
	{
		public static int width = 720;
		public static int height = 1280;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.KeysDown.Contains(key); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					string file = FilePath;
					if (File.Exists(file))
						foreach (KeyValuePair<string, JsonElement> kv in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
							values[kv.Key] = kv.Value.ValueKind == JsonValueKind.Number ? (object)kv.Value.GetInt32() : kv.Value.GetString();
				}
				return values;
			}
		}
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(values)); }

		public static bool HasKey(string key) { lock (Engine.Sync) return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (Engine.Sync) { Values.Remove(key); Save(); } }
		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			lock (Engine.Sync) return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			lock (Engine.Sync) return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
		public static void SetInt(string key, int value) { lock (Engine.Sync) { Values[key] = value; Save(); } }
		public static void SetString(string key, string value) { lock (Engine.Sync) { Values[key] = value; Save(); } }
	}

	public static class Debug
	{
		public static bool quiet;
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("warning: ", message); }
		public static void LogError(object message) { Write("error: ", message); }
		public static void LogException(Exception exception) { Write("exception: ", exception); }
		static void Write(string kind, object message)
		{
			if (!quiet || kind == "exception: ") Console.Error.WriteLine(kind + message);
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		byte[] m_bytes;
		volatile bool done;
		public string error;

		public WWW(string url)
		{
			lock (Engine.Sync) Engine.PendingRequests++;
			System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file://")) m_bytes = File.ReadAllBytes(new Uri(url).LocalPath);
					else
					{
						HttpResponseMessage response = await client.GetAsync(url);
						m_bytes = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					error = e.GetBaseException().Message;
					m_bytes = new byte[0];
				}
				lock (Engine.Sync) Engine.PendingRequests--;
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		public byte[] bytes { get { return done ? m_bytes : new byte[0]; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public int size { get { return bytes.Length; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public void Dispose() { }
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 1;
	}

	public class Renderer : Component
	{
		public int sortingOrder;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		public bool isPlaying { get { return playing && enabled; } }
		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; }
	}

	public class AndroidJavaObject : IDisposable
	{
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public void Call(string methodName, params object[] args) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}

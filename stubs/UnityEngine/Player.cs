// Stand-in for Unity's player services: Application, Time, Screen, Input, PlayerPrefs (a JSON file in
// persistentDataPath), Debug (stderr), WWW (real HTTP through HttpClient, file:// from disk), and the components
// that only hold settings here (Camera, Renderer, colliders, AudioSource), Android's Java bridge, which does
// nothing here, and UnitySendMessage, the player's call that native plug-ins answer through.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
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
		/// <summary>
		/// Only writes the address to the log, while Unity's OpenURL opens it in the browser or the
		/// app that handles it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.DeltaTime; } }
		public static float time { get { return Engine.GameTime; } }
		/// <summary>
		/// Gives the same value as time here, while Unity's realtimeSinceStartup counts real
		/// seconds since startup, independent of Time.timeScale.
		/// </summary>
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
		/// <summary>
		/// Always false here, so no immediate-mode button is ever clicked, while Unity's GUI.Button
		/// returns true on the frame it is clicked.
		/// </summary>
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
		/// <summary>
		/// Calls nothing and gives default(T), while Unity's CallStatic invokes the static Java
		/// method through JNI and returns its result.
		/// </summary>
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		// A static Java object, such as the current activity, is an object whose raw pointer is null.
		public T GetStatic<T>(string fieldName) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
		/// <summary>
		/// Always IntPtr.Zero here, while Unity returns the object's JNI reference.
		/// </summary>
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public void Call(string methodName, params object[] args) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
	// The player's side of native plug-ins: UnitySendMessage calls that method of the active object of that name, with
	// the message, at the start of the next frame. Each plug-in library the game loads (beside Game.dll, as a build puts
	// them) is handed it through its export UnitySetSendMessage, if it has one.
	public static unsafe class NativePlugins
	{
		static readonly List<string[]> messages = new List<string[]>();

		static NativePlugins()
		{
			NativeLibrary.SetDllImportResolver(typeof(NativePlugins).Assembly, (name, assembly, path) =>
			{
				IntPtr library = NativeLibrary.Load(name, assembly, path);
				IntPtr set;
				if (NativeLibrary.TryGetExport(library, "UnitySetSendMessage", out set))
					((delegate* unmanaged<delegate* unmanaged<IntPtr, IntPtr, IntPtr, void>, void>)set)(&UnitySendMessage);
				return library;
			});
			Engine.BusyChecks.Add(() => messages.Count > 0);
		}

		[UnmanagedCallersOnly]
		static void UnitySendMessage(IntPtr gameObject, IntPtr method, IntPtr message)
		{
			lock (Engine.Sync) messages.Add(new[] { Marshal.PtrToStringUTF8(gameObject), Marshal.PtrToStringUTF8(method), Marshal.PtrToStringUTF8(message) });
		}

		internal static void Deliver()
		{
			string[][] now = messages.ToArray();
			messages.Clear();
			foreach (string[] m in now)
				foreach (GameObject root in Engine.Roots)
				{
					GameObject target = Find(root.transform, m[0]);
					if (target != null) { target.SendMessage(m[1], m[2]); break; }
				}
		}

		static GameObject Find(Transform t, string name)
		{
			if (!t.gameObject.activeInHierarchy) return null;
			if (t.name == name) return t.gameObject;
			for (int i = 0; i < t.childCount; i++)
			{
				GameObject found = Find(t.GetChild(i), name);
				if (found != null) return found;
			}
			return null;
		}
	}
}

// Stand-in for Unity's Resources folder, asset bundles and the art assets: a .prefab file under the Resources
// folder gives a hierarchy (see Prefab below), a .txt file a TextAsset, and any other asset is art that comes back
// as a blank placeholder (an AudioClip under Music/, else a Texture).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using EngineHost;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture : Object { }
	public class AudioClip : Object { }

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public int renderQueue;
		public Material(Shader shader) { name = shader.name; }
		public void SetFloat(string name, float value) { }
		public void SetTexture(string name, Texture texture) { }
	}

	// An asset bundle file holds a prefab in the text form of Prefab, or nothing (a blank placeholder object).
	public class AssetBundle : Object
	{
		string path;
		public static AssetBundle CreateFromFile(string path) { return File.Exists(path) ? new AssetBundle { path = path, name = path } : null; }
		public Object Load(string name)
		{
			string text = File.ReadAllText(path);
			return text.Trim().Length == 0 ? new GameObject(name, true) : Prefab.Parse(text.Split('\n'), path);
		}
	}

	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			lock (cache)
			{
				Object found;
				if (cache.TryGetValue(path, out found)) return found;
				string file = Path.Combine(Root, path);
				if (File.Exists(file + ".prefab")) found = Prefab.Parse(File.ReadAllLines(file + ".prefab"), path);
				else if (File.Exists(file + ".txt")) found = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
				else if (path.StartsWith("Music/")) found = new AudioClip { name = Path.GetFileName(path) };
				else found = new Texture { name = Path.GetFileName(path) };
				cache[path] = found;
				return found;
			}
		}

		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}

namespace EngineHost
{
	using UnityEngine;
	using Object = UnityEngine.Object;

	// The text form of a prefab (DESIGN.md): one line an object, `path: Component, Component(field=value, ...)`.
	// The first line is the root; the other paths are relative to it. `GameObject(tag=.., active=false, layer=..)`
	// sets the object itself. Values: plain text or "quoted", numbers, enum names, [a, b] lists, (x, y, z) vectors,
	// @Prefabs/path for another prefab, a path in this prefab (. for the root), and path:Method for an EventDelegate list
	// (path empty for the root).
	// Serialized object fields left unset bind by name to the object named like the field (nearest first).
	public static class Prefab
	{
		public static GameObject Parse(IEnumerable<string> lines, string source)
		{
			Engine.Suspend(true);
			try
			{
				GameObject root = null;
				List<KeyValuePair<Component, string>> pending = new List<KeyValuePair<Component, string>>();
				HashSet<KeyValuePair<Component, string>> explicitFields = new HashSet<KeyValuePair<Component, string>>();
				foreach (string raw in lines)
				{
					string line = raw.Trim();
					if (line.Length == 0 || line.StartsWith("#")) continue;
					int colon = line.IndexOf(':');
					string path = line.Substring(0, colon).Trim();
					GameObject go;
					if (root == null) go = root = new GameObject(path, true);
					else
					{
						int slash = path.LastIndexOf('/');
						Transform parent = slash < 0 ? root.transform : root.transform.Find(path.Substring(0, slash));
						if (parent == null) throw new FormatException(source + ": no parent for " + path);
						go = new GameObject(path.Substring(slash + 1), true);
						go.transform.parentT = parent.transform;
						parent.children.Add(go.transform);
					}
					foreach (string part in Split(line.Substring(colon + 1), ','))
					{
						string typeName = part, args = null;
						int open = part.IndexOf('(');
						if (open >= 0)
						{
							typeName = part.Substring(0, open).Trim();
							args = part.Substring(open + 1, part.LastIndexOf(')') - open - 1);
						}
						if (typeName == "GameObject") { SetObject(go, args); continue; }
						Component c = go.AddComponent(Engine.FindType(typeName));
						if (args != null) pending.Add(new KeyValuePair<Component, string>(c, args));
					}
				}
				foreach (KeyValuePair<Component, string> p in pending)
					foreach (string assignment in Split(p.Value, ','))
					{
						int eq = assignment.IndexOf('=');
						string field = assignment.Substring(0, eq).Trim();
						SetField(p.Key, field, assignment.Substring(eq + 1).Trim(), root);
						explicitFields.Add(new KeyValuePair<Component, string>(p.Key, field));
					}
				foreach (Component c in root.GetComponentsInChildren<Component>(true))
					if (!(c is Transform)) Bind(c, root, explicitFields);
				return root;
			}
			finally { Engine.Suspend(false); }
		}

		static void SetObject(GameObject go, string args)
		{
			foreach (string assignment in Split(args, ','))
			{
				string[] kv = assignment.Split(new[] { '=' }, 2);
				string key = kv[0].Trim(), value = Unquote(kv[1].Trim());
				if (key == "tag") go.tag = value;
				else if (key == "layer") go.layer = int.Parse(value);
				else if (key == "active") go.active = bool.Parse(value);
			}
		}

		static void SetField(Component c, string name, string text, GameObject root)
		{
			if (name == "enabled" && c is Behaviour) { ((Behaviour)c).enabledRaw = bool.Parse(text); return; }
			FieldInfo f = Engine.SerializedFields(c.GetType()).FirstOrDefault(x => x.Name == name);
			if (f != null) { f.SetValue(c, Value(f.FieldType, text, root, f.GetValue(c))); return; }
			// A property such as UILabel.text stands for the serialized field behind it.
			PropertyInfo p = c.GetType().GetProperty(name);
			if (p == null || !p.CanWrite) throw new FormatException(c.GetType().Name + " has no field " + name);
			p.SetValue(c, Value(p.PropertyType, text, root, p.GetValue(c)));
		}

		static object Value(Type type, string text, GameObject root, object current)
		{
			if (type == typeof(string)) return Unquote(text);
			if (type.IsEnum) return Enum.Parse(type, text);
			if (type == typeof(bool)) return bool.Parse(text);
			if (type.IsPrimitive) return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			if (type == typeof(Vector3) || type == typeof(Vector2))
			{
				float[] v = Split(text.Trim('(', ')'), ',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
				return type == typeof(Vector3) ? (object)new Vector3(v[0], v[1], v[2]) : new Vector2(v[0], v[1]);
			}
			if (typeof(Object).IsAssignableFrom(type) && text.StartsWith("@"))
			{
				Object asset = Resources.Load(text.Substring(1));
				return typeof(Component).IsAssignableFrom(type) ? ((GameObject)asset).GetComponent(type) : asset;
			}
			// An object of this prefab by its path ("." for the root), as an Inspector reference within the prefab.
			if (typeof(Object).IsAssignableFrom(type) && (text == "." || root.transform.Find(text) != null))
				return Pick(text == "." ? root : root.transform.Find(text).gameObject, type);
			Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
			if (element != null)
			{
				List<string> items = Split(text.Trim().TrimStart('[').TrimEnd(']'), ',');
				IList list = type.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)(current ?? Activator.CreateInstance(type));
				for (int i = 0; i < items.Count; i++)
				{
					object item = element.GetConstructor(new[] { typeof(MonoBehaviour), typeof(string) }) != null
						? Delegate(element, items[i], root) : Value(element, items[i], root, null);
					if (type.IsArray) list[i] = item; else list.Add(item);
				}
				return list;
			}
			// A plain serializable object, such as an atlas's sprite entry: (field=value, ...).
			if (type.IsSerializable && text.StartsWith("("))
			{
				object o = Activator.CreateInstance(type);
				foreach (string assignment in Split(text.Substring(1, text.Length - 2), ','))
				{
					int eq = assignment.IndexOf('=');
					FieldInfo f = type.GetField(assignment.Substring(0, eq).Trim());
					f.SetValue(o, Value(f.FieldType, assignment.Substring(eq + 1).Trim(), root, f.GetValue(o)));
				}
				return o;
			}
			throw new FormatException("Can't read a " + type.Name + " from " + text);
		}

		// `path:Method`: the first script on that object with a method of that name.
		static object Delegate(Type type, string text, GameObject root)
		{
			int colon = text.LastIndexOf(':');
			string path = text.Substring(0, colon).Trim(), method = text.Substring(colon + 1).Trim();
			Transform t = path.Length == 0 ? root.transform : root.transform.Find(path);
			MonoBehaviour target = t.gameObject.components.OfType<MonoBehaviour>().First(mb => Engine.FindMethod(mb.GetType(), method, int.MaxValue) != null);
			return Activator.CreateInstance(type, target, method);
		}

		static void Bind(Component c, GameObject root, HashSet<KeyValuePair<Component, string>> explicitFields)
		{
			foreach (FieldInfo f in Engine.SerializedFields(c.GetType()))
			{
				if (explicitFields.Contains(new KeyValuePair<Component, string>(c, f.Name))) continue;
				Type type = f.FieldType;
				// Arrays and lists of objects bind to the children of the object named like the field.
				Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
				if (!typeof(Object).IsAssignableFrom(element ?? type)) continue;
				GameObject named = Nearest(c.gameObject, f.Name) ?? Nearest(root, f.Name);
				if (named == null) continue;
				if (element == null) f.SetValue(c, Pick(named, type));
				else
				{
					IList list = type.IsArray ? Array.CreateInstance(element, named.transform.childCount) : (IList)Activator.CreateInstance(type);
					for (int i = 0; i < named.transform.childCount; i++)
						if (type.IsArray) list[i] = Pick(named.transform.GetChild(i).gameObject, element);
						else list.Add(Pick(named.transform.GetChild(i).gameObject, element));
					f.SetValue(c, list);
				}
			}
		}

		static Object Pick(GameObject go, Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Object)) return go;
			return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}

		// Breadth-first below go, go itself left out.
		static GameObject Nearest(GameObject go, string name)
		{
			Queue<Transform> queue = new Queue<Transform>(go.transform.children);
			while (queue.Count > 0)
			{
				Transform t = queue.Dequeue();
				if (t.name == name) return t.gameObject;
				foreach (Transform child in t.children) queue.Enqueue(child);
			}
			return null;
		}

		static string Unquote(string s) { return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s; }

		// Splits at sep outside quotes and brackets.
		static List<string> Split(string s, char sep)
		{
			List<string> parts = new List<string>();
			int depth = 0, start = 0;
			bool quoted = false;
			for (int i = 0; i <= s.Length; i++)
			{
				if (i == s.Length || (s[i] == sep && depth == 0 && !quoted))
				{
					string part = s.Substring(start, i - start).Trim();
					if (part.Length > 0) parts.Add(part);
					start = i + 1;
				}
				else if (s[i] == '"') quoted = !quoted;
				else if (!quoted && (s[i] == '(' || s[i] == '[')) depth++;
				else if (!quoted && (s[i] == ')' || s[i] == ']')) depth--;
			}
			return parts;
		}
	}
}

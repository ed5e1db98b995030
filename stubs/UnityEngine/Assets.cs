// Stand-in for the Unity engine, written for this project: Resources, assets (sprites, textures,
// text, sound), AudioSource, PlayerPrefs and JsonUtility, with only the members the project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	/// <summary>
	/// Objects the host registered, else the file Resources/&lt;path&gt;.* next to the assembly:
	/// .png a Sprite (or its Texture2D), .mp3/.wav/.ogg an AudioClip, .json/.txt a TextAsset,
	/// .asset JSON {"type":"Full.Type.Name", fields...} a ScriptableObject. Null when absent.
	/// </summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(), loaded = new Dictionary<string, Object>();

		public static void Register(string path, Object obj) { registered[path] = obj; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		internal static void Clear()
		{
			registered.Clear();
			loaded.Clear();
		}

		private static Object Load(string path, Type type)
		{
			if (!registered.TryGetValue(path, out Object o) && !loaded.TryGetValue(path, out o)) loaded[path] = o = Read(path);
			if (o is Sprite s && type == typeof(Texture2D)) return s.texture;
			return o != null && type.IsInstanceOfType(o) ? o : null;
		}

		private static Object Read(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path)), name = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, name + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(file) != name) continue;
				Object o = Read(file, name);
				if (o != null) return o;
			}
			return null;
		}

		private static Object Read(string file, string name)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png":
					byte[] png = File.ReadAllBytes(file);
					// Only the width and height are read from the PNG header; the pixel data is
					// never decoded, unlike Unity, where a loaded texture holds the image.
					Texture2D texture = new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name };
					return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
				case ".mp3":
				case ".wav":
				case ".ogg":
					return new AudioClip { name = name };
				case ".json":
				case ".txt":
					return new TextAsset(File.ReadAllText(file)) { name = name };
				case ".asset":
					string json = File.ReadAllText(file), typeName = JsonDocument.Parse(json).RootElement.GetProperty("type").GetString();
					foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					{
						Type t = a.GetType(typeName);
						if (t == null) continue;
						// A ScriptableObject is built straight from the JSON here, whereas Unity's
						// JsonUtility.FromJson does not create types derived from
						// UnityEngine.Object.
						Object asset = (Object)JsonUtility.FromJson(json, t);
						asset.name = name;
						return asset;
					}
					Debug.LogError("no type " + typeName + " for " + file);
					return null;
			}
			return null;
		}

		private static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
	}

	public class ScriptableObject : Object { }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class AudioClip : Object { }

	public class Texture2D : Object
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public int width { get; private set; }
		public int height { get; private set; }

		/// <summary>
		/// A valid PNG of the texture's size, all transparent (nothing is rendered).
		/// </summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream pixels = new MemoryStream(), png = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 4];
				for (int y = 0; y < height; y++) z.Write(row);
			}
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			Put(header, 0, width);
			Put(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", pixels.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			Put(b, 0, data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
			}
			Put(b, 8 + data.Length, (int)~crc);
			s.Write(b);
		}

		private static void Put(byte[] b, int i, int v)
		{
			b[i] = (byte)(v >> 24);
			b[i + 1] = (byte)(v >> 16);
			b[i + 2] = (byte)(v >> 8);
			b[i + 3] = (byte)v;
		}
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public Texture2D texture { get; private set; }
		/// <summary>In pixels.</summary>
		public Vector2 pivot { get; private set; }

		/// <summary>pivot is normalized (0.5, 0.5 = centre); the sprite takes the texture's name.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = texture.name };
		}
	}

	/// <summary>
	/// Play and PlayOneShot print "sound: &lt;clip name&gt;".
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			// loop is ignored: the clip name prints once, whereas Unity repeats a looping clip
			// until it is stopped.
			if (clip == null) return;
			Console.WriteLine("sound: " + clip.name);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null) Console.WriteLine("sound: " + clip.name);
		}

		/// <summary>
		/// Stop does nothing here, unlike Unity, which halts the clip playing on the source.
		/// </summary>
		public void Stop() { }
	}

	/// <summary>
	/// Kept as JSON in Application.persistentDataPath/prefs.json: read on first use (again when
	/// the path changes), written by Save (and on Application.Quit).
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> data;
		private static string dir;

		private static Dictionary<string, object> Data
		{
			get
			{
				if (data != null && dir == Application.persistentDataPath) return data;
				dir = Application.persistentDataPath;
				data = new Dictionary<string, object>();
				string file = Path.Combine(dir, "prefs.json");
				if (File.Exists(file))
					foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
						data[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
				return data;
			}
		}

		public static void SetInt(string key, int value) { Data[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetString(string key, string value) { Data[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static void Save()
		{
			Dictionary<string, object> d = Data;
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "prefs.json"), JsonSerializer.Serialize(d, JsonUtility.options));
		}

		// unsaved values are lost, as when the app is killed
		internal static void Forget() { data = null; }
	}

	/// <summary>
	/// JSON of public fields (not properties), on System.Text.Json.
	/// </summary>
	public static class JsonUtility
	{
		internal static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
		};

		/// <summary>
		/// Only public fields take part, so private fields marked SerializeField are skipped,
		/// unlike Unity's JsonUtility, which reads and writes them.
		/// </summary>
		private static void FieldsOnly(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object) return;
			for (int i = info.Properties.Count - 1; i >= 0; i--)
				if (info.Properties[i].AttributeProvider is PropertyInfo) info.Properties.RemoveAt(i);
		}

		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
		public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, options); }
	}
}

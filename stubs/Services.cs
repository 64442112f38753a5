// Stand-in for Unity's services (Time, Debug, PlayerPrefs, Resources, Physics) and its attributes. Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
		}
	}

	/// <summary>
	/// Kept between runs in PlayerPrefs.txt in the current folder, a key=value line each.
	/// </summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Load()
		{
			if (!File.Exists(path))
				return new Dictionary<string, int>();
			return File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}

		static void Save(Dictionary<string, int> prefs)
		{
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Load().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Load();
			prefs[key] = value;
			Save(prefs);
		}

		public static void DeleteAll()
		{
			Save(new Dictionary<string, int>());
		}
	}

	/// <summary>
	/// Loads the files of Resources/&lt;path&gt; next to the program; a .wav file becomes an AudioClip.
	/// </summary>
	public static class Resources
	{
		public static Object[] LoadAll(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(folder))
				return new Object[0];
			return Directory.GetFiles(folder).OrderBy(f => f).Select(Load).ToArray();
		}

		static Object Load(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			if (Path.GetExtension(file).ToLowerInvariant() != ".wav")
				return new Object { name = name };
			return new AudioClip(name, WavLength(File.ReadAllBytes(file)));
		}

		// Seconds of sound: the data chunk's size over the format chunk's bytes per second.
		static float WavLength(byte[] wav)
		{
			int byteRate = 0, dataSize = 0, pos = 12;
			while (pos + 8 <= wav.Length)
			{
				string id = Encoding.ASCII.GetString(wav, pos, 4);
				int size = BitConverter.ToInt32(wav, pos + 4);
				if (id == "fmt ")
					byteRate = BitConverter.ToInt32(wav, pos + 16);
				if (id == "data")
					dataSize = size;
				pos += 8 + size + size % 2;
			}
			return byteRate > 0 ? (float)dataSize / byteRate : 0;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// True when an active, enabled collider on a layer of the mask lies within radius (plus its own radius).
		/// </summary>
		public static bool CheckSphere(Vector3 position, float radius, int layerMask)
		{
			foreach (Collider c in Engine.Active<Collider>())
			{
				SphereCollider sphere = c as SphereCollider;
				float reach = radius + (sphere != null ? sphere.radius : 0);
				if (c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && (c.transform.position - position).magnitude <= reach)
					return true;
			}
			return false;
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}
}

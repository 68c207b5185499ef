// Stand-in for the Unity engine: the built-in components the scripts use; no physics, rendering, animation or sound is run. Not the engine.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity, force, torque;
		public bool useGravity = true;
		/// <summary>
		/// Only sums forces and nothing moves the body, unlike Unity, whose physics applies them.
		/// </summary>
		public void AddForce(Vector3 f) { force = force + f; }
		public void AddTorque(Vector3 t) { torque = torque + t; }
	}

	// A sphere of reach: triggers enter and exit as the spheres meet and part.
	public class Collider : Component {
		public bool isTrigger;
		/// <summary>
		/// Every collider here is a sphere with a radius; in Unity, radius belongs to
		/// SphereCollider.
		/// </summary>
		public float radius = 0.5f;
	}

	public class Animation : Behaviour {
		string playing;
		public void Play(string clip) { playing = clip; }
		public void CrossFade(string clip) { playing = clip; }
		public bool IsPlaying(string clip) { return playing == clip; }
	}

	public class AudioSource : Behaviour {
		public int plays;
		public void Play() { plays++; }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer {
	}

	public class MeshFilter : Component {
	}

	public class GUITexture : Behaviour {
		public Color color;
	}

	public class Sprite : Object {
	}

	public static class RenderSettings {
		public static float fogEndDistance;
	}

	public static class Resources {
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static void Register(string path, Object asset) { assets[path] = asset; }
		/// <summary>
		/// A missing path throws here, whereas Unity returns null.
		/// </summary>
		public static Object Load(string path) { return assets[path]; }
	}

	// Kept in a small file of key=value lines.
	public static class PlayerPrefs {
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		public static string path { get { return file; } set { file = value; values = null; } }

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file)) values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save() {
			var lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}
}

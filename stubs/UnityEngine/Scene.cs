// Stand-in for the Unity engine (not Unity): sprites, camera, 2D colliders, mouse, sound,
// resources and scene loading. Nothing is drawn and no sound is made; the speaker prints a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public int sortingOrder;
	}

	// An orthographic camera on a 320x480 screen.
	public class Camera : Behaviour
	{
		public float orthographicSize = 2.4f;
		public int pixelWidth = 320, pixelHeight = 480;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				}
				return null;
			}
		}

		float unitsPerPixel { get { return orthographicSize * 2 / pixelHeight; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return transform.position + new Vector3((p.x - pixelWidth / 2f) * unitsPerPixel, (p.y - pixelHeight / 2f) * unitsPerPixel, 0);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x / unitsPerPixel + pixelWidth / 2f, d.y / unitsPerPixel + pixelHeight / 2f, 0);
		}
	}

	public class Collider2D : Behaviour
	{
		internal virtual bool Contains(Vector2 p) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override bool Contains(Vector2 p)
		{
			Vector3 c = transform.position;
			return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2;
		}
	}

	public static class Physics2D
	{
		// Where colliders overlap, the one made last wins.
		public static Collider2D OverlapPoint(Vector2 point)
		{
			for (int i = Engine.objects.Count - 1; i >= 0; i--)
			{
				GameObject go = Engine.objects[i];
				Collider2D col = go.GetComponent<Collider2D>();
				if (col != null && col.enabled && go.activeInHierarchy && col.Contains(point)) return col;
			}
			return null;
		}
	}

	public static class Input
	{
		internal static bool down;
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
	}

	public class AudioClip : Object { }

	// Stands in for the speaker: one printed line per play, one-shot and stop.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("audio play " + clip?.name + (loop ? " loop" : "") + " " + volume);
		}

		public void Stop()
		{
			if (isPlaying) Console.WriteLine("audio stop " + clip?.name);
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			Console.WriteLine("audio oneshot " + oneShot?.name + " " + volumeScale);
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		// Host side: an asset at a path; a GameObject becomes a prefab and leaves the scene.
		public static void Add(string path, Object asset)
		{
			assets[path] = asset;
			if (asset is GameObject go) Engine.Remove(go);
		}

		public static Object Load(string path)
		{
			return assets.TryGetValue(path, out Object o) ? o : null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> found = new List<T>();
			foreach (KeyValuePair<string, Object> a in assets)
			{
				if (a.Key.StartsWith(path, StringComparison.Ordinal) && a.Value is T t) found.Add(t);
			}
			return found.ToArray();
		}
	}

	public static class Application
	{
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
	}

	// Host side: scenes by name, the frame loop and the mouse.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static string pendingLoad;
		static bool press;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static string sceneName { get; private set; }

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		// Pending destroys, then every object not kept by DontDestroyOnLoad goes, then the scene
		// is built.
		public static void LoadScene(string name)
		{
			Flush();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.kept) Destroyed(go);
			}
			pendingLoad = null;
			sceneName = name;
			scenes[name]();
		}

		// The mouse goes down at a world point for the next frame.
		public static void Press(Vector2 world)
		{
			Input.mousePosition = Camera.main.WorldToScreenPoint(world);
			press = true;
		}

		// Start for each behaviour not started yet, then Update for all; destroys and a scene
		// load take effect at its end.
		public static void Frame()
		{
			Input.down = press;
			press = false;
			GameObject[] now = objects.ToArray();
			foreach (string message in new[] { "Start", "Update" })
			{
				foreach (GameObject go in now)
				{
					foreach (Component c in go.components.ToArray())
					{
						if (!(c is MonoBehaviour mb) || !mb.enabled || !go.activeInHierarchy || go.destroyed) continue;
						if (message == "Start" && !mb.started) { mb.started = true; mb.Send("Start"); }
						else if (message == "Update" && mb.started) mb.Send("Update");
					}
				}
			}
			Input.down = false;
			if (pendingLoad != null) LoadScene(pendingLoad);
			else Flush();
		}

		static void Flush()
		{
			foreach (GameObject go in doomed.ToArray()) Destroyed(go);
			doomed.Clear();
		}

		static void Destroyed(GameObject go)
		{
			if (go.destroyed) return;
			Remove(go);
			foreach (Transform t in go.transform) Destroyed(t.gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
		}

		internal static void Remove(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform t in go.transform) Remove(t.gameObject);
		}
	}
}

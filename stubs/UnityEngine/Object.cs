// Stand-in for the Unity engine (not Unity): objects, components and the hierarchy, enough for
// this project's scripts to run under examples/Play and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object ob && this == ob; }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			// Only GameObjects are queued here; destroying a component does nothing in this stub,
			// unlike Unity, which removes the component.
			if (obj is GameObject go && go != null) Engine.doomed.Add(go);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			// This stub keeps the whole root of any object passed, while Unity keeps only root
			// objects and ignores a child with a warning.
			if (go != null) go.root.kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy) continue;
				if (go is T g) found.Add(g);
				foreach (Component c in go.components) if (c is T t) found.Add(t);
			}
			return found.ToArray();
		}

		// A full copy of a GameObject and its children: each copy has its own component fields,
		// and references inside the copied hierarchy point at the copy.
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(src, null, map);
			copy.name = src.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				if (o is Component c && !(c is Transform)) Remap(c, map);
			}
			return (T)map[original];
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component nc = c.Clone();
				nc.gameObject = go;
				if (nc is MonoBehaviour mb) mb.started = false;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform) Copy(child.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Array a)
					{
						Array na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++)
						{
							if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) na.SetValue(ne, i);
						}
						f.SetValue(c, na);
					}
					else if (v is Object o && map.TryGetValue(o, out Object no))
					{
						f.SetValue(c, no);
					}
				}
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake is sent here, unlike Unity, which calls Awake during AddComponent;
			// behaviours only get Start and Update from Engine.Frame.
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		// Active objects only, as in the engine.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Start and Update are found by name, public or not, as the engine does.
		internal void Send(string message)
		{
			(Type, string) key = (GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo m))
			{
				m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				messages[key] = m;
			}
			m?.Invoke(this, null);
		}
	}

	// Children follow their parent's position; rotation and scale are the object's own.
	public class Transform : Component, IEnumerable
	{
		Transform parentT;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		// Keeps the world position.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				parentT?.children.Remove(this);
				parentT = value;
				parentT?.children.Add(this);
				position = p;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.parent = null; }

		public Transform Find(string n)
		{
			// Only direct children with exactly this name match, while Unity also accepts a path
			// such as "a/b".
			foreach (Transform c in children) if (c.gameObject.name == n) return c;
			return null;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}

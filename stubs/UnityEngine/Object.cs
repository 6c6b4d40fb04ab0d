// Stand-in for the Unity engine (not the real engine): Object, GameObject, Component, Behaviour, Transform, Camera and the scene tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		/// <summary>
		/// Takes effect at once: the object is detached and flagged before this returns, so it
		/// already compares equal to null, whereas Unity delays destruction until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy the Transform of '" + obj.name + "'; destroy its GameObject instead.");
				return;
			}
			if (obj is GameObject go)
			{
				go.Detach();
				go.MarkDestroyed(true);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				c.MarkDestroyed(true);
			}
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			if (IsNull(go)) return;
			go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return Cloner.Clone(go, null);
			if (original is Component c)
			{
				Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				Cloner.Clone(c.gameObject, map);
				return map[c];
			}
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroyOnLoad;
		bool active = true;
		readonly Transform trans;

		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		// inWorld = false makes an asset-like object (Resources placeholders, clone parts) that is not a root.
		internal GameObject(string name, bool inWorld)
		{
			this.name = name;
			trans = new Transform();
			Attach(trans);
			if (inWorld) PlayerLoop.roots.Add(this);
		}

		public Transform transform { get { return trans; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active) return false;
				Transform p = trans.parentT;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) { active = value; }

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) PlayerLoop.behaviours.Add(mb);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.type != null && GetComponent(req.type) == null) AddComponent(req.type);
			if (type == typeof(Transform)) return trans;
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (destroyed || (!includeInactive && !activeInHierarchy)) return;
			foreach (Component c in components)
				if (!c.destroyed && c is T t) found.Add(t);
			foreach (Transform child in trans.children.ToArray())
				child.gameObject.Collect(found, includeInactive);
		}

		public void SendMessage(string methodName) { Send(methodName, false, null); }

		public void SendMessage(string methodName, object value) { Send(methodName, true, value); }

		void Send(string methodName, bool hasArg, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = FindMessage(c.GetType(), methodName, hasArg);
				if (m == null || c.destroyed) continue;
				received = true;
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { hasArg ? value : null };
				PlayerLoop.Invoke(c, m, args);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on '" + name + "'!");
		}

		static MethodInfo FindMessage(Type type, string methodName, bool hasArg)
		{
			MethodInfo best = null;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == (hasArg ? 1 : 0)) return m;
					if (n <= 1 && best == null) best = m;
				}
			}
			return best;
		}

		// "a/b/c": an active object named "c" under "b" under "a" (a leading "/" means "a" is a root).
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject root in PlayerLoop.Roots())
			{
				GameObject hit = FindIn(root.transform, parts, rooted);
				if (hit != null) return hit;
			}
			return null;
		}

		static GameObject FindIn(Transform t, string[] parts, bool rootOnly)
		{
			if (!t.gameObject.activeInHierarchy) return null;
			if (t.name == parts[0])
			{
				Transform hit = parts.Length == 1 ? t : t.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (hit != null && hit.gameObject.activeInHierarchy) return hit.gameObject;
			}
			if (rootOnly) return null;
			foreach (Transform child in t.children.ToArray())
			{
				GameObject found = FindIn(child, parts, false);
				if (found != null) return found;
			}
			return null;
		}

		internal void Detach()
		{
			Transform p = trans.parentT;
			if (p != null) p.children.Remove(trans);
			else PlayerLoop.roots.Remove(this);
			trans.parentT = null;
		}

		// Marks this object, its components and children destroyed; messages = false for PlayerLoop.Clear().
		internal void MarkDestroyed(bool messages)
		{
			if (destroyed) return;
			foreach (Component c in components.ToArray()) c.MarkDestroyed(messages);
			foreach (Transform child in trans.children.ToArray()) child.gameObject.MarkDestroyed(messages);
			destroyed = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject != null ? gameObject.name : null; }
			set { if (gameObject != null) gameObject.name = value; }
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		internal virtual void MarkDestroyed(bool messages) { destroyed = true; }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		internal Transform() { }

		// Setting the parent keeps the local values; the object moves out of the roots or its old parent.
		public Transform parent
		{
			get { return parentT; }
			// Unity's parent setter keeps world position, rotation and scale by recomputing the
			// local ones; this one leaves them as they are, so the object's world placement
			// follows its new parent.
			set
			{
				if (value != null)
					for (Transform t = value; t != null; t = t.parentT)
						if (ReferenceEquals(t, this)) { Debug.LogError("Can't parent '" + name + "' under itself."); return; }
				if (gameObject.destroyed || ReferenceEquals(parentT, value)) return;
				gameObject.Detach();
				if (value == null) PlayerLoop.roots.Add(gameObject);
				else { parentT = value; value.children.Add(this); }
			}
		}

		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// Finds a descendant by a path of child names, active or not.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		internal Vector3 lossyScale
		{
			get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get
			{
				if (parentT == null) return localPosition;
				return parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition);
			}
			set
			{
				if (parentT == null) { localPosition = value; return; }
				Vector3 v = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
				Vector3 s = parentT.lossyScale;
				localPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
			}
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
	}

	// Instantiate: fresh components, public (and [SerializeField]) fields copied, references into the tree remapped.
	static class Cloner
	{
		internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
		{
			if (map == null) map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Build(original, null, map);
			copy.name = original.name + "(Clone)";
			PlayerLoop.roots.Add(copy);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			return copy;
		}

		static GameObject Build(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.layer = src.layer;
			go.SetActive(src.activeSelf);
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			map[src] = go;
			map[src.transform] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.children)
				if (!child.destroyed) Build(child.gameObject, t, map);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
			for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(dst, Map(f.GetValue(src), map));
				}
			}
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			if (value is Array a)
			{
				if (a.Rank > 1) return a.Clone();
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) copy.Add(Map(item, map));
				return copy;
			}
			// Any other reference, such as an instance of a plain [Serializable] class, is shared
			// with the original, whereas Unity's Instantiate serializes such instances and gives
			// the clone its own copies.
			return value;
		}
	}
}

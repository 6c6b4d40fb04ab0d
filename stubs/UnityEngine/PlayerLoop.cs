// Stand-in for the Unity engine (not the real engine): MonoBehaviour, coroutines and the player loop that drives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledState;

		// Unity 4 shortcut: the Camera on the same object.
		public Camera camera { get { return GetComponent<Camera>(); } }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			PlayerLoop.coroutines.Add(c);
			c.Run();
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
					return StartCoroutine(PlayerLoop.Invoke(this, m, null) as IEnumerator);
			}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name + ".");
			return null;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in PlayerLoop.coroutines)
				if (ReferenceEquals(c.owner, this)) c.done = true;
		}

		/// <summary>
		/// Destroying sends OnDisable but never OnDestroy in this stub, while Unity also sends
		/// OnDestroy to a behaviour that had awoken.
		/// </summary>
		internal override void MarkDestroyed(bool messages)
		{
			if (messages && enabledState)
			{
				enabledState = false;
				PlayerLoop.Message(this, "OnDisable");
			}
			StopAllCoroutines();
			destroyed = true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: a stack of enumerators (nested ones on top) and what the top one waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitFor;
		float resumeAt;
		int yieldFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool Ready
		{
			get
			{
				if (Time.frameCount <= yieldFrame) return false;
				if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
				if (waitFor is WWW www) return www.isDone;
				if (waitFor is Coroutine other) return other.done;
				return true;
			}
		}

		// Runs until the next yield that has to wait, or to the end.
		internal void Run()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { PlayerLoop.Report(e); done = true; return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				waitFor = y;
				yieldFrame = Time.frameCount;
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
		}
	}

	// The host's side of the engine: runs frames, loads scenes, resets the world between tests.
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Scene builders by level name; Application.LoadLevel runs them.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// Every exception caught in a game callback, so tests can assert there were none.
		public static List<Exception> exceptions = new List<Exception>();

		public static IEnumerable<GameObject> Roots()
		{
			return roots.Where(g => !g.destroyed).ToList();
		}

		public static void Frames(int n, float step = 1 / 30f)
		{
			for (int i = 0; i < n; i++) Frame(step);
		}

		public static void Frame(float step = 1 / 30f)
		{
			Time.Advance(step);
			Input.NextFrame();
			behaviours.RemoveAll(b => b.destroyed);

			// (1) Awake / OnEnable / OnDisable until nothing changes.
			bool changed = true;
			for (int pass = 0; changed && pass < 100; pass++)
			{
				changed = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.destroyed) continue;
					bool active = b.gameObject.activeInHierarchy;
					if (active && !b.awoken)
					{
						b.awoken = true;
						Message(b, "Awake");
						changed = true;
					}
					bool on = active && b.awoken && b.enabled && !b.destroyed;
					if (on != b.enabledState)
					{
						b.enabledState = on;
						Message(b, on ? "OnEnable" : "OnDisable");
						changed = true;
					}
				}
			}

			// (2) Start, once.
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.destroyed || b.started || !b.enabledState || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				if (Message(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
			}

			// (3) Update.
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Running(b)) Message(b, "Update");

			// (4) Coroutines.
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) { c.done = true; continue; }
				// Coroutines of an inactive object are only paused here and resume when it becomes
				// active again, while Unity stops them when the object is deactivated.
				if (c.owner.gameObject.activeInHierarchy && c.Ready) c.Run();
			}
			coroutines.RemoveAll(c => c.done);

			// (5) OnGUI.
			GUI.labels.Clear();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Running(b)) Message(b, "OnGUI");
		}

		static bool Running(MonoBehaviour b)
		{
			return !b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy;
		}

		// Destroys every object without messages and resets the engine's static state (scenes are kept).
		public static void Clear()
		{
			foreach (GameObject g in roots.ToArray()) g.MarkDestroyed(false);
			roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			Time.Reset();
			Input.Reset();
			GUI.labels.Clear();
			Screen.SetResolution(1280, 720, false);
			PlayerPrefs.Forget();
			AndroidJavaObject.calls.Clear();
			exceptions.Clear();
		}

		// Calls a parameterless message method (any access) if the behaviour has one.
		internal static object Message(MonoBehaviour b, string name)
		{
			Type type = b.GetType();
			if (!messages.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(type, name)] = m;
			}
			return m == null ? null : Invoke(b, m, null);
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			catch (Exception e) { Report(e); }
			return null;
		}

		internal static void Report(Exception e)
		{
			exceptions.Add(e);
			Debug.LogException(e);
		}
	}
}

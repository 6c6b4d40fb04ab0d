// Stand-in for the Unity engine's Android bridge (not the real engine): Java calls are logged and kept, nothing runs on a device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	// One logged Java call: class (or object) name, method ("<init>" for a constructor) and arguments.
	public sealed class AndroidCall
	{
		public string className;
		public string method;
		public object[] args;

		public override string ToString()
		{
			return className + "." + method + "(" + string.Join(", ", args.Select(Describe)) + ")";
		}

		static string Describe(object a)
		{
			if (a == null) return "null";
			if (a is AndroidJavaObject o) return o.className;
			if (a is Delegate || a is AndroidJavaProxy) return a.GetType().Name;
			return Convert.ToString(a, CultureInfo.InvariantCulture);
		}
	}

	public class AndroidJavaObject
	{
		public static List<AndroidCall> calls = new List<AndroidCall>();
		static readonly Dictionary<string, AndroidJavaObject> statics = new Dictionary<string, AndroidJavaObject>();

		internal readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Record("<init>", args);
		}

		internal AndroidJavaObject(string className, bool quiet) { this.className = className; }

		void Record(string method, object[] args)
		{
			AndroidCall call = new AndroidCall { className = className, method = method, args = args ?? new object[0] };
			calls.Add(call);
			Debug.Log("[Android] " + call);
		}

		public void Call(string methodName, params object[] args)
		{
			Record(methodName, args);
			// The UI thread is this thread: the runnable runs at once.
			if (methodName == "runOnUiThread" && args != null && args.Length == 1 && args[0] is AndroidJavaRunnable run)
			{
				try { run(); }
				catch (Exception e) { PlayerLoop.Report(e); }
			}
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Record(methodName, args);
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Record(methodName, args);
			return default(T);
		}

		// Object-valued static fields are one cached object each, named "<class>.<field>"; other types are default.
		public T GetStatic<T>(string fieldName)
		{
			if (!typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return default(T);
			string key = className + "." + fieldName;
			if (!statics.TryGetValue(key, out AndroidJavaObject o))
				statics[key] = o = new AndroidJavaObject(key, true);
			return (T)(object)o;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}

	// A Java interface implemented in C#: the Java side calls Invoke, which calls the C# method of that name.
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			int n = args == null ? 0 : args.Length;
			MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == n);
			if (m == null)
			{
				Debug.LogError(GetType().Name + " has no method " + methodName + " taking " + n + " arguments.");
				return null;
			}
			return PlayerLoop.Invoke(this, m, args) as AndroidJavaObject;
		}
	}
}

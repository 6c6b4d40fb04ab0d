using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Lantevan.Transport;
using UnityEngine;

/// <summary>
/// The example host: starts the game server stand-in, loads the menu scene, runs frames and takes
/// typed commands, one a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		GameServer server = GameServer.Start(GameServer.FreePort());
		Host.PointAt(server.BaseUrl);
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null && Host.Run(line))
		{
		}
		Application.Quit();
		server.Stop();
	}
}

public static class Host
{
	public const float Step = 1 / 30f;

	/// <summary>
	/// The game's server settings and the gift client point at the server stand-in.
	/// </summary>
	public static void PointAt(string baseUrl)
	{
		WebURLUtil.MAIN_SERVER = baseUrl;
		WebURLUtil.COMMON_SERVER = baseUrl;
		AdsTransport.server = baseUrl;
	}

	public static void Start()
	{
		PlayerLoop.scenes[MenuScene.Name] = MenuScene.Load;
		PlayerLoop.scenes["_gameLoader"] = delegate { Debug.Log("[Host] the game scene is not part of the menu scripts"); };
		Application.LoadLevel(MenuScene.Name);
		PlayerLoop.Frame(Step);
	}

	/// <summary>
	/// Runs one command; false once it is "quit".
	/// </summary>
	public static bool Run(string line)
	{
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		try
		{
			switch (words[0])
			{
			case "quit":
				return false;
			case "frames":
				// Frames take real time, as on a device, so the web requests can answer meanwhile.
				for (int i = int.Parse(words[1]); i > 0; i--)
				{
					PlayerLoop.Frame(Step);
					Thread.Sleep((int)(Step * 1000));
				}
				break;
			case "call":
				Call(words[1], words[2], words.Skip(3).ToArray());
				break;
			case "send":
				Find(words[1]).SendMessage(words[2], string.Join(" ", words.Skip(3)));
				break;
			case "key":
				Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				PlayerLoop.Frame(Step);
				break;
			case "show":
				Console.Write(Show(words[1]));
				break;
			default:
				Console.WriteLine("commands: frames N | call PATH METHOD [ARGS] | send PATH METHOD ARG | key NAME | show PATH | quit");
				break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
		return true;
	}

	/// <summary>
	/// PATH is a root object's name followed by child names, e.g. "Menu/mEnergySales".
	/// </summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		GameObject root = PlayerLoop.Roots().First(r => r.name == names[0]);
		return names.Length == 1 ? root : root.transform.Find(string.Join("/", names.Skip(1))).gameObject;
	}

	/// <summary>
	/// Calls the public method of that name on the object's first component that has one taking that
	/// many arguments or, when no root object has the name, the public static one of the game's class
	/// of that name, converting the words to its parameter types ("null" passes null).
	/// </summary>
	public static object Call(string path, string method, params string[] args)
	{
		Type game = typeof(Menu).Assembly.GetType(path);
		GameObject obj = game != null && PlayerLoop.Roots().All(r => r.name != path) ? null : Find(path);
		object[] targets = obj == null ? new object[] { null } : obj.GetComponentsInChildren<MonoBehaviour>(true).Where(c => c.gameObject == obj).ToArray();
		foreach (object target in targets)
		{
			MethodInfo info = (target == null ? game : target.GetType()).GetMethods()
				.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length && (target != null || m.IsStatic));
			if (info != null)
			{
				ParameterInfo[] parameters = info.GetParameters();
				object[] values = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
				{
					Type type = parameters[i].ParameterType;
					values[i] = args[i] == "null" ? null : type.IsEnum ? Enum.Parse(type, args[i]) : Convert.ChangeType(args[i], type, CultureInfo.InvariantCulture);
				}
				return info.Invoke(target, values);
			}
		}
		throw new ArgumentException("no " + method + " with " + args.Length + " arguments on " + path);
	}

	/// <summary>
	/// The screen under PATH: its active objects with their label texts and sprite names, then what
	/// OnGUI drew.
	/// </summary>
	public static string Show(string path)
	{
		StringBuilder text = new StringBuilder();
		Print(Find(path).transform, 0, text);
		foreach (string label in GUI.labels)
		{
			text.AppendLine("GUI \"" + label + "\"");
		}
		return text.ToString();
	}

	static void Print(Transform t, int depth, StringBuilder text)
	{
		if (!t.gameObject.activeSelf)
		{
			return;
		}
		text.Append(new string(' ', depth * 2)).Append(t.name);
		UILabel label = t.GetComponent<UILabel>();
		if (label != null)
		{
			text.Append(" \"").Append(label.text).Append('"');
		}
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null)
		{
			text.Append(" [").Append(sprite.spriteName).Append(']');
		}
		text.AppendLine();
		foreach (Transform child in t)
		{
			Print(child, depth + 1, text);
		}
	}
}

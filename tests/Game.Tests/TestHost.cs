using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the menu scene as the example host loads it, on a fresh device for each test. A launch is a new
/// process: the world cleared and the game's static state as at start.
/// </summary>
public static class TestHost
{
	public static readonly GameServer server = GameServer.Start(GameServer.FreePort());
	static string dataPath;

	/// <summary>
	/// A fresh install on an English device: no PlayerPrefs. Without the server, the game's requests
	/// go to a closed port.
	/// </summary>
	public static void Start(bool withServer = true)
	{
		dataPath = Path.Combine(Path.GetTempPath(), "menu-tests", Guid.NewGuid().ToString("N"));
		Application.systemLanguage = SystemLanguage.English;
		Launch(withServer);
	}

	/// <summary>
	/// Quits as the player does and starts the game again on the same device, on the server at url
	/// when one is given.
	/// </summary>
	public static void Restart(bool withServer = true, string url = null)
	{
		Application.Quit();
		Launch(withServer, url);
	}

	static void Launch(bool withServer, string url = null)
	{
		PlayerLoop.Clear();
		ResetStatics(typeof(Menu).Assembly);
		ResetStatics(typeof(IabController).Assembly);
		Application.persistentDataPath = dataPath;
		Host.PointAt(url ?? (withServer ? server.BaseUrl : "http://127.0.0.1:" + GameServer.FreePort() + "/"));
		Host.Start();
	}

	/// <summary>
	/// A launch once the server's time is in (or has failed), with the Halloween offer that opens on
	/// the first frame closed: a quiet main screen.
	/// </summary>
	public static void StartQuiet(bool withServer = true)
	{
		Start(withServer);
		RunUntil(() => !NoticeDatas.isOnload);
		Frames(35);
		MessageBox.INSTANCE.CancelClick();
		Frames(35);
		Assert.False(MessageBox.INSTANCE.rootObj.activeSelf);
	}

	public static void Frames(int n)
	{
		PlayerLoop.Frames(n, Host.Step);
	}

	/// <summary>
	/// Runs frames, giving the web requests real time, until the condition holds; fails after 10 s.
	/// </summary>
	public static void RunUntil(Func<bool> condition)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!condition())
		{
			Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
			PlayerLoop.Frame(Host.Step);
			Thread.Sleep(1);
		}
	}

	static void ResetStatics(Assembly assembly)
	{
		foreach (Type type in assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition)
			{
				continue;
			}
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
				{
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
			}
			if (type.TypeInitializer != null)
			{
				// Reflection runs a type initializer only once; a direct call runs it again.
				DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}
	}
}

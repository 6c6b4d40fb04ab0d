using UnityEngine;

/// <summary>
/// Access to the game's Android activity and plug-in classes.
/// </summary>
public class AndroidUtil
{
	static AndroidJavaClass unityPlayer;

	public static AndroidJavaObject acitivity
	{
		get
		{
			if (unityPlayer == null)
			{
				unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			}
			return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	public static AndroidJavaClass GetClass(string name)
	{
		return new AndroidJavaClass(name);
	}

	/// <summary>
	/// Dialogs must be opened on Android's UI thread.
	/// </summary>
	public static void RunOnUiThread(AndroidJavaRunnable action)
	{
		acitivity.Call("runOnUiThread", action);
	}
}

using System;
using UnityEngine;

/// <summary>
/// Receives the activity's onNewIntent and hands it to the action it was given.
/// </summary>
public class NewIntentListener : AndroidJavaProxy
{
	Action<AndroidJavaObject> action;

	public NewIntentListener(Action<AndroidJavaObject> action) : base("com.lantevan.zf3d.NewIntentListener")
	{
		this.action = action;
	}

	void onNewIntent(AndroidJavaObject intent)
	{
		if (action != null)
		{
			action(intent);
		}
	}
}

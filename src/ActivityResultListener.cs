using System;
using UnityEngine;

/// <summary>
/// Receives the activity's onActivityResult and hands it to the action it was given.
/// </summary>
public class ActivityResultListener : AndroidJavaProxy
{
	Action<int, int, AndroidJavaObject> action;

	public ActivityResultListener(Action<int, int, AndroidJavaObject> action) : base("com.lantevan.zf3d.ActivityResultListener")
	{
		this.action = action;
	}

	void onActivityResult(int requestCode, int resultCode, AndroidJavaObject data)
	{
		if (action != null)
		{
			action(requestCode, resultCode, data);
		}
	}
}

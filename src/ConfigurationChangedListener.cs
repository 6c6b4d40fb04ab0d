using System;
using UnityEngine;

/// <summary>
/// Receives the activity's onConfigurationChanged and hands it to the action it was given.
/// </summary>
public class ConfigurationChangedListener : AndroidJavaProxy
{
	Action<AndroidJavaObject> action;

	public ConfigurationChangedListener(Action<AndroidJavaObject> action) : base("com.lantevan.zf3d.ConfigurationChangedListener")
	{
		this.action = action;
	}

	void onConfigurationChanged(AndroidJavaObject configuration)
	{
		if (action != null)
		{
			action(configuration);
		}
	}
}

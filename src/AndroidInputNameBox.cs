/*
 * Opens a native text-input box on the Android UI thread and hands the entered text back to a C#
 * callback. The static Show creates a host GameObject, stores the prompt data on it and queues its
 * instance Show. The Java box is given the object's name, and its reply arrives at InputBoxSubmit.
 */
using UnityEngine;
using System;

public class AndroidInputNameBox : MonoBehaviour
{
	public string 		   				text = string.Empty;
	private string                      current = string.Empty;
	private string						title = string.Empty;
	private string						content = string.Empty;
	private Action<AndroidInputNameBox> submitAction;

	public static void Show(string current,string title,string content,Action<AndroidInputNameBox> submitAction)
	{
		// A random suffix from 0 to 999999999 keeps boxes that are open at the same time on
		// distinct object names.
		string gameObjectName = "AndroidInputNameBox" + UnityEngine.Random.Range (0, 1000 * 1000 * 1000);
		GameObject obj = new GameObject(gameObjectName);
		AndroidInputNameBox t = obj.AddComponent<AndroidInputNameBox>();
		t.current = current;
		t.title = title;
		t.content = content;
		t.submitAction = submitAction;
		AndroidUtil.RunOnUiThread (t.Show);
	}

	private void Show()
	{
		var inputbox = AndroidUtil.GetClass ("com.lantevan.zf3d.Widget.InputNameBox");

		inputbox.CallStatic ("Show", AndroidUtil.acitivity, current, title, content, this.gameObject.name);
	}

	public void InputBoxSubmit(string msg)
	{
		text = msg;
		if (submitAction != null)
		{
			submitAction(this);
		}
	}
}

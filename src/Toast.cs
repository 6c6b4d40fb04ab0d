/*
 * Shows a native toast on the Android UI thread through a cached Java class.
 */
using UnityEngine;

public class Toast : MonoBehaviour {
	private static AndroidJavaClass _toast;
	
	private	static string t = string.Empty;
	private static    int d;
	
	static AndroidJavaClass toast
	{
		get{
			if(_toast == null)
			{
				_toast = new AndroidJavaClass("com.lantevan.zf3d.Widget.ToastUtil");
			}
			return _toast;
		}
	}
	
	public static void Show(string text,int duration)
	{
		// Text and duration wait in static fields, so the queued callback shows whatever values
		// are current when it runs.
		t = text;
		d = duration;

		AndroidUtil.RunOnUiThread(ShowRoutine);
	}
	
	private static void ShowRoutine()
	{
		toast.CallStatic("Show",AndroidUtil.acitivity,t,d);
	}
	
}

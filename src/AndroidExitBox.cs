/*
 * Shows a native exit dialog on the Android UI thread through a Java widget class, and saves
 * PlayerPrefs.
 */
using UnityEngine;

public class AndroidExitBox
{
	public static void Show()
	{
		AndroidUtil.RunOnUiThread (ShowThread);
		PlayerPrefs.Save ();
	}

	private static void ShowThread()
	{
		var exitbox = AndroidUtil.GetClass ("com.lantevan.zf3d.Widget.ExitBox");		
		exitbox.CallStatic ("Show", AndroidUtil.acitivity);
	}		
}

/*
 * Shows and hides a native progress dialog with a title and message, through a Java widget class
 * that is loaded once and cached.
 */
using UnityEngine;

public class ProgressDialog {
	private static AndroidJavaClass _pdUtil;

	static AndroidJavaClass pdUtil
	{
		get{
			if(_pdUtil == null)
			{
				_pdUtil = new AndroidJavaClass("com.lantevan.zf3d.Widget.ProgressBar");
			}
			return _pdUtil;
		}
	}
	
	public static void Show(string title,string message)
	{
		pdUtil.CallStatic("Show",AndroidUtil.acitivity,title,message);
	}
	
	public static void Hide()
	{
		pdUtil.CallStatic("Hide");
	}
}

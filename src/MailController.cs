/*
 * Calls a Java mail helper, loaded once and cached, to send feedback to a fixed address with a
 * fixed subject.
 */
using UnityEngine;

public class MailController {
	
	private static AndroidJavaClass _mailManager;
	
	private static AndroidJavaClass mailManager
	{
		get{
			if(_mailManager == null)
			{
				_mailManager = new AndroidJavaClass("com.lantevan.zf3d.util.MailUtil");
			}
			return _mailManager;
		}
	}
	
	public static void SendMail(){
		mailManager.CallStatic("sendMailToGM",AndroidUtil.acitivity,"support@game.example","ZF3D Feedback");
	}

}

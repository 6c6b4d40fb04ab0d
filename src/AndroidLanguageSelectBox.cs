/*
 * Asks the player, through a native box on the Android UI thread, whether to use English or the
 * device language. Show records the system language name. The UI-thread Show then looks up the
 * box's texts in that language and passes this object's name, so the reply reaches InputBoxSubmit
 * or InputBoxCancel. Both store a language in Profile and then run the callback.
 */
using UnityEngine;
using System;

public class AndroidLanguageSelectBox : MonoBehaviour
{
	private Action<AndroidLanguageSelectBox> submitAction;
	/// <summary>
	/// This default holds only until the static Show overwrites it with the system language name.
	/// </summary>
	private string targetLan = "English";

	public static void Show(Action<AndroidLanguageSelectBox> submitAction)
	{
		string gameObjectName = "AndroidLanguageSelectBox" + UnityEngine.Random.Range (0, 1000 * 1000 * 1000);
		GameObject obj = new GameObject(gameObjectName);
		AndroidLanguageSelectBox t = obj.AddComponent<AndroidLanguageSelectBox>();
		t.submitAction = submitAction;
		t.targetLan = Application.systemLanguage.ToString();
		AndroidUtil.RunOnUiThread (t.Show);
	}

	private void Show()
	{
		var lsbox = AndroidUtil.GetClass ("com.lantevan.zf3d.Widget.LanguageSelectBox");
		lsbox.CallStatic ("Show", AndroidUtil.acitivity, 
                          WordResources.GetWord("40012", targetLan), 
                          WordResources.GetWord("40032", targetLan) + "\nEnglish Is Recommended !!", 
                          GetLanguageName(),
                          this.gameObject.name);
	}

	/// <summary>
	/// Submit stores English whatever msg holds, while cancel stores the device language.
	/// </summary>
	public void InputBoxSubmit(string msg)
	{
		Profile.Language = "English";
		Profile.UpdateBase ();
		if (submitAction != null)
		{
			submitAction(this);
		}
	}

	public void InputBoxCancel(string msg)
	{
		Profile.Language = targetLan;
		Profile.UpdateBase ();
		if (submitAction != null)
		{
			submitAction(this);
		}
	}

	public static string GetLanguageName()
	{
		string lang = Application.systemLanguage.ToString ();
		switch (lang) {
		case "French":
			return "français";
		case "German":
			return "Deutsch";
		case "Russian":
			return "русский";
		case "Portuguese":
			return "português";
		case "Spanish":
			return "español";
		case "Italian":
			return "lingua italiana";
		case "Turkish":
			return "Türk";
		case "Korean":
			return "한국의";
		case "Dutch":
			return "nederlandse";
		case "Danish":
			return "danske";
		default:
			return "English";
		}
	}

}

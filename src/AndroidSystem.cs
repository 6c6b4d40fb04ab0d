using UnityEngine;
using System;

//设置Android的系统处理
public class AndroidSystem
{
    static AndroidJavaClass _clazz;
    static AndroidJavaObject _activity;
    public static event Action<int, int, AndroidJavaObject> onActivityResult;
    public static event Action<AndroidJavaObject> onNewIntent;
    public static event Action<AndroidJavaObject> onConfigurationChanged;
    public static event Action<int, string> onRequestPermissionsResult;
    public static void SetUP()
    {
#if UNITY_ANDROID
        Debug.Log("SetUP");
        _clazz = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _activity = _clazz.GetStatic<AndroidJavaObject>("currentActivity");
        // The listeners read the events when a callback comes, so later subscribers are reached too.
        _activity.Call("setActivityResultListener", new ActivityResultListener((request, result, data) => { if (onActivityResult != null) onActivityResult(request, result, data); }));
        _activity.Call("setNewIntentListener", new NewIntentListener(intent => { if (onNewIntent != null) onNewIntent(intent); }));
        _activity.Call("setConfigurationChangedListener", new ConfigurationChangedListener(configuration => { if (onConfigurationChanged != null) onConfigurationChanged(configuration); }));
#endif
    }

    /// <summary>
    /// The Android Activity
    /// </summary>
    public static AndroidJavaObject currentActivity
    {
        get
        {
            return _activity;
        }
    }

    public static void TestStartActivityForResult()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject ACTION_PICK = intentClass.GetStatic<AndroidJavaObject>("ACTION_PICK");
        AndroidJavaClass contactsClass = new AndroidJavaClass("android.provider.ContactsContract$Contacts");
        AndroidJavaObject CONTENT_URI = contactsClass.GetStatic<AndroidJavaObject>("CONTENT_URI");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", ACTION_PICK, CONTENT_URI);
        _activity.Call("startActivityForResult", intent, 2);
    }
}

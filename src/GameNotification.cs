/*
 * Keeps one persistent object that schedules or cancels Android reminder alarms as the app pauses
 * and resumes.
 */
using UnityEngine;

public class GameNotification : MonoBehaviour {
	
	public static GameNotification INSTANCE;
	
	void Awake()
	{
		// Any later instance is destroyed, so pause events are handled only once.
		if(INSTANCE != null)
		{
			Destroy(gameObject);
			return;
		}
		INSTANCE = this;
		DontDestroyOnLoad(gameObject);
	}
		
	public void OnApplicationPause(bool isPause)
	{
		if(isPause)
		{
			PlayerPrefs.Save();
		}
		
		if (isPause&&Profile.notificationEnable)
		{
			AndroidUtil.GetClass("com.lantevan.zf3d.notification.DailyRewardNotificationManager").CallStatic("pushToAlarm",AndroidUtil.acitivity);
			
			// The alarm delay is 600 seconds per missing energy point. For example, max 10 and
			// energy 7 give 3 points and 1800 seconds.
			int pushTimes = Profile.EnergyMax-Profile.Energy;
			int totalSec = pushTimes*600;
			
			if (pushTimes > 0)
			{
				AndroidUtil.GetClass("com.lantevan.zf3d.notification.EnergyRecoverNotificationManager").CallStatic("pushToAlarm",AndroidUtil.acitivity,totalSec);
			}
		}
		else
		{
			AndroidUtil.GetClass("com.lantevan.zf3d.notification.DailyRewardNotificationManager").CallStatic("cancelAlarm",AndroidUtil.acitivity);
			AndroidUtil.GetClass("com.lantevan.zf3d.notification.EnergyRecoverNotificationManager").CallStatic("cancelAlarm",AndroidUtil.acitivity);
		}
		
	}
	
}

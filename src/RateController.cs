/*
 * Shows a native rating dialog whose reply arrives at RatingSubmit by object name. On a high
 * rating it opens the rating flow and may grant a reward after a delay.
 */
using UnityEngine;
using System.Collections;
using System;

public class RateController : MonoBehaviour {
	public static RateController INSTANCE;
	
	private bool isRewarded;
	
	void Awake()
	{
		INSTANCE = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	public void Show()
	{
		AndroidUtil.RunOnUiThread(ShowDialog);
	}
	
	private void ShowDialog()
	{
		// Whether a reward is offered is fixed when the dialog opens, from
		// MenuScoreController.isOn.
		isRewarded = MenuScoreController.isOn;
		
		if(isRewarded)
		{
			string content = "   Rate us for 5 stars to get 20 gems and 1000 gold.";
			AndroidUtil.GetClass("com.lantevan.zf3d.Widget.RatingUtil").CallStatic("Show",AndroidUtil.acitivity,content,gameObject.name);
		}
		else
		{
			string content = "   If you like this game,rate us for 5 stars!";
			AndroidUtil.GetClass("com.lantevan.zf3d.Widget.RatingUtil").CallStatic("Show",AndroidUtil.acitivity,content,gameObject.name);
		}
	}
	
	public void RatingSubmit(string msg)
	{		
		// A reply that does not parse keeps the default of 5, so it counts as high.
		float rating = 5;
		try
		{rating = float.Parse(msg);}
		catch(Exception){}
		
		// A rating of 4 or less shows the rate-low message and skips ToRate and any reward.
		if(rating <= 4)
		{
			MessageBox.INSTANCE.Show(MessageBox.TAG_RATE_LOW,0,0,0);
		}
		else
		{
			Lantevan.BannerAd.BannerUtil.ToRate();
			if(isRewarded)
			{
				StartCoroutine("RewardRoutine");
			}
		}
		
		// The profile is marked rated for any reply, high or low.
		Profile.isRated = true;
		Profile.UpdateBase();
	}
	
	private System.Collections.IEnumerator RewardRoutine()
	{
		Menu.INSTANCE.mLoadController.AddLoader();
		
		// The loader stays up for a fixed 5 seconds before the reward message.
		yield return new WaitForSeconds(5);
		
		Menu.INSTANCE.mLoadController.RemoveLoader();
		
		MessageBox.INSTANCE.ShowWithMsg(MessageBox.TAG_REWARD, 0, 0, 0, "gold,20;cash,1000");
		
	}
}

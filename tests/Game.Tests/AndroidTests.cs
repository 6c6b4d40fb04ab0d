/*
 * Tests the game's Android plug-in bridge, where each Java call is recorded in
 * AndroidJavaObject.calls and the plug-in's answers are simulated with SendMessage on the named
 * callback object. The tests cover gift codes, the rating flow and its rewards, the native
 * dialogs, the language box, activity listeners, notification alarms on pause, localized labels
 * and the one-time ad start. Several tests restart the host to check that a choice was saved to
 * the profile.
 */
using System;
using System.Linq;
using Lantevan.BannerAd;
using UnityEngine;
using Xunit;

public class AndroidTests
{
	const string Act = "com.unity3d.player.UnityPlayer.currentActivity";
	const string W = "com.lantevan.zf3d.Widget.";

	/// <summary>
	/// Text of the latest recorded Java call, which the asserts compare as "Class.method(arg, arg,
	/// ...)".
	/// </summary>
	static string Last()
	{
		return AndroidJavaObject.calls.Last().ToString();
	}

	/// <summary>
	/// Plays the plug-in's reply by sending the named message, with its string argument, to the
	/// named game object.
	/// </summary>
	static void Send(string name, string method, string arg)
	{
		Host.Find(name).SendMessage(method, arg);
	}

	[Theory]
	[InlineData(true, "GOLD50", null, 80)]
	[InlineData(true, "NOPE", "礼品卡ID错误，请核对", 30)]
	[InlineData(false, "GOLD50", "网络异常，请检查网络", 30)]
	public void GiftCodeIsGrantedOrToasted(bool withServer, string code, string toast, int gold)
	{
		TestHost.Start(withServer);
		Host.Call("GiftController", "Show");
		Assert.Equal(W + "InputBox.Show(" + Act + ", 礼品码, 请输入你的礼品码:, GiftController)", Last());
		// A cancel carrying a valid code must grant nothing; only the following submit counts.
		Send("GiftController", "InputBoxCancel", "GOLD50");
		Send("GiftController", "InputBoxSubmit", code);
		MenuLoadingController loader = Menu.INSTANCE.mLoadController;
		// The loader's semaphore is 1 while the gift request is pending, and RunUntil steps frames
		// until it drops back to 0.
		Assert.Equal(1, loader.Semaphore);
		TestHost.RunUntil(() => loader.Semaphore == 0);
		Assert.Equal(gold, Profile.Gold);
		// Picks the message argument of the single toast call; SingleOrDefault gives null when no
		// toast was shown, as in the granted case.
		Assert.Equal(toast, AndroidJavaObject.calls.Where(c => c.className == W + "ToastUtil").Select(c => c.args[1]).SingleOrDefault());
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Theory]
	[InlineData("CASH1000", "cash", 1000)]
	[InlineData("SILVER3", "silver", 3)]
	[InlineData("ENERGYS2", "energypackS", 2)]
	[InlineData("ENERGYB2", "energypackB", 2)]
	[InlineData("COPPER2", "boxcopper", 2)]
	[InlineData("BOXSILVER2", "boxsilver", 2)]
	[InlineData("BOX1", "boxgold", 1)]
	[InlineData("GRENADE2", "grenade", 2)]
	[InlineData("BLOOD2", "bloodbox", 2)]
	[InlineData("AMMO2", "ammobox", 2)]
	[InlineData("INJECT2", "inject", 2)]
	[InlineData("BULLET2", "bullet", 2)]
	[InlineData("SOCKS2", "socks", 2)]
	[InlineData("YBZS2", "yuebing", 2)]
	[InlineData("HB2", "hongbao", 2)]
	[InlineData("ZZ2", "zongzi", 2)]
	[InlineData("GOLD0", "gold", 0)]
	public void GiftTypeGivesItsReward(string code, string reward, int count)
	{
		TestHost.Start();
		int before = Owned(reward);
		Send("GiftController", "InputBoxSubmit", code);
		TestHost.RunUntil(() => Menu.INSTANCE.mLoadController.Semaphore == 0);
		Assert.Equal(before + count, Owned(reward));
		// The reward box opens only when something was granted, so GOLD0 leaves it hidden.
		Assert.Equal(count > 0, MessageBox.INSTANCE.mReward.gameObject.activeSelf);
	}

	/// <summary>
	/// Cash, gold and silver are profile balances; every other reward is read as an item count from
	/// the item configs.
	/// </summary>
	static int Owned(string name)
	{
		switch (name)
		{
		case "cash":
			return Profile.Cash;
		case "gold":
			return Profile.Gold;
		case "silver":
			return Profile.Silver;
		}
		return ProfileItemConfigs.GetItemData(name).count;
	}

	[Fact]
	public void RatingFiveGrantsTheRewardAfterTheLoaderAndIsSaved()
	{
		TestHost.Start();
		Host.Call("RateController", "Show");
		Assert.Equal(W + "RatingUtil.Show(" + Act + ",    Rate us for 5 stars to get 20 gems and 1000 gold., RateController)", Last());
		Send("RateController", "RatingSubmit", "5");
		// A five-star rating goes to the store, which counts as one banner call, and keeps the
		// loader busy.
		Assert.Equal(1, BannerUtil.calls);
		Assert.Equal(1, Menu.INSTANCE.mLoadController.Semaphore);
		// The gold is still 30 after 145 frames; by 155 frames the loader has finished and the
		// reward has been added (gold 30 to 50, cash 3000).
		TestHost.Frames(145);
		Assert.Equal(30, Profile.Gold);
		TestHost.Frames(10);
		Assert.Equal(0, Menu.INSTANCE.mLoadController.Semaphore);
		Assert.Equal(50, Profile.Gold);
		Assert.Equal(3000, Profile.Cash);
		// After the restart the dialog asks without a reward offer, so the rating was saved.
		TestHost.Restart();
		Host.Call("RateController", "Show");
		Assert.Equal(W + "RatingUtil.Show(" + Act + ",    If you like this game,rate us for 5 stars!, RateController)", Last());
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void RatingThreeOffersTheMail()
	{
		TestHost.Start();
		Send("RateController", "RatingSubmit", "3");
		// Runs enough frames for the low-rating box to open before its OK is clicked, which sends
		// the mail call.
		TestHost.Frames(35);
		MessageBox.INSTANCE.OKClick();
		Assert.Equal("com.lantevan.zf3d.util.MailUtil.sendMailToGM(" + Act + ", support@game.example, ZF3D Feedback)", Last());
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Theory]
	[InlineData("4", false)]
	[InlineData("4.5", true)]
	[InlineData("x", true)]
	public void RatingAboveFourGoesToTheStoreAnyOtherTextCountsAsFive(string msg, bool toStore)
	{
		TestHost.Start();
		Host.Call("RateController", "Show");
		Send("RateController", "RatingSubmit", msg);
		Assert.Equal(toStore ? 1 : 0, BannerUtil.calls);
		Assert.Equal(toStore ? 1 : 0, Menu.INSTANCE.mLoadController.Semaphore);
		// Only "4" counts as low and opens the low-rating box; "4.5" and text that isn't a number
		// take the store path, and each case marks the profile as rated.
		Assert.Equal(!toStore, MessageBox.INSTANCE.mRateLow.gameObject.activeSelf);
		Assert.True(Profile.isRated);
	}

	[Fact]
	public void AndroidDialogsReachThePlugIn()
	{
		TestHost.Start();
		AndroidExitBox.Show();
		Assert.Equal(W + "ExitBox.Show(" + Act + ")", Last());
		Toast.Show("hi", 3);
		Assert.Equal(W + "ToastUtil.Show(" + Act + ", hi, 3)", Last());
		ProgressDialog.Show("t", "m");
		Assert.Equal(W + "ProgressBar.Show(" + Act + ", t, m)", Last());
		ProgressDialog.Hide();
		Assert.Equal(W + "ProgressBar.Hide()", Last());
		string text = null;
		AndroidInputNameBox.Show("Old", "T", "C", box => text = box.text);
		// The callback object's name is generated, so it is read from the recorded call's fifth
		// argument and used to answer.
		string name = (string)AndroidJavaObject.calls.Last().args[4];
		Assert.Equal(W + "InputNameBox.Show(" + Act + ", Old, T, C, " + name + ")", Last());
		Send(name, "InputBoxSubmit", "Neo");
		Assert.Equal("Neo", text);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Theory]
	[InlineData(SystemLanguage.French, "Langue, Choisissez une langue", "français", "InputBoxSubmit", "English")]
	[InlineData(SystemLanguage.French, "Langue, Choisissez une langue", "français", "InputBoxCancel", "French")]
	[InlineData(SystemLanguage.Chinese, "Language, Choose a language", "English", "InputBoxCancel", "Chinese")]
	public void LanguageBoxAsksInTheSystemLanguageAndSavesTheChoice(SystemLanguage system, string words, string button, string answer, string language)
	{
		TestHost.Start();
		Application.systemLanguage = system;
		int done = 0;
		AndroidLanguageSelectBox.Show(box => done++);
		string name = (string)AndroidJavaObject.calls.Last().args[4];
		// The box is worded in the system language, with "English" or the system's own language
		// name as its button.
		Assert.Equal(W + "LanguageSelectBox.Show(" + Act + ", " + words + "\nEnglish Is Recommended !!, " + button + ", " + name + ")", Last());
		// Submitting picks English; cancelling keeps the system language, and the restart checks
		// that this choice was saved.
		Send(name, answer, "");
		Assert.Equal(1, done);
		TestHost.Restart();
		Assert.Equal(language, Profile.Language);
	}

	[Fact]
	public void SetUpRegistersTheListenersAndResultsReachTheSubscribers()
	{
		TestHost.Start();
		Assert.Equal(new[] { "ActivityResultListener", "NewIntentListener", "ConfigurationChangedListener" },
			AndroidJavaObject.calls.Where(c => c.className == Act && c.method == "set" + c.args[0].GetType().Name).Select(c => c.args[0].GetType().Name));
		int[] result = null;
		AndroidSystem.onActivityResult += (request, code, data) => result = new[] { request, code };
		AndroidJavaProxy listener = (AndroidJavaProxy)AndroidJavaObject.calls.Last(c => c.method == "setActivityResultListener").args[0];
		// Calling the proxy as Java would must forward the request and result codes (2 and -1) to
		// AndroidSystem.onActivityResult subscribers.
		listener.Invoke("onActivityResult", new object[] { 2, -1, null });
		Assert.Equal(new[] { 2, -1 }, result);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Theory]
	[InlineData(true, 7, "Daily.pushToAlarm(A) Energy.pushToAlarm(A, 1800)")]
	[InlineData(true, 10, "Daily.pushToAlarm(A)")]
	[InlineData(false, 7, "Daily.cancelAlarm(A) Energy.cancelAlarm(A)")]
	public void PauseSetsTheAlarmsResumeCancelsThem(bool enabled, int energy, string alarms)
	{
		TestHost.Start();
		Profile.notificationEnable = enabled;
		Profile.Energy = energy;
		AndroidJavaObject.calls.Clear();
		// With notifications on, pausing schedules the daily alarm, and the energy alarm at 1800
		// only when energy is 7 rather than 10; with them off, both alarms are cancelled. Resuming
		// always cancels both.
		Host.Call("GameNotification", "OnApplicationPause", "True");
		Assert.Equal(alarms, Alarms());
		AndroidJavaObject.calls.Clear();
		Host.Call("GameNotification", "OnApplicationPause", "False");
		Assert.Equal("Daily.cancelAlarm(A) Energy.cancelAlarm(A)", Alarms());
	}

	static string Alarms()
	{
		// Shortens the recorded calls by stripping the package, the manager class names and the
		// activity name, so they compare as short strings.
		return string.Join(" ", AndroidJavaObject.calls).Replace("com.lantevan.zf3d.notification.", "")
			.Replace("RewardNotificationManager", "").Replace("RecoverNotificationManager", "").Replace(Act, "A");
	}

	[Fact]
	public void LabelsFollowTheLanguageAndShrinkInRussian()
	{
		TestHost.Start();
		LocalizationLabel label = Host.Find("Layout/LocalizationLabel").GetComponent<LocalizationLabel>();
		LocalizeSelf self = Host.Find("Layout/LocalizeSelf").GetComponent<LocalizeSelf>();
		Assert.False(label.newLabel.gameObject.activeSelf);
		Assert.Equal("Choose a language", self.normalLabel.text);
		label.isUpper = true;
		label.suffix = ":";
		Profile.Language = "Russian";
		label.ResetLanguage();
		self.ResetLanguage();
		Assert.False(label.gameObject.activeSelf);
		Assert.Equal("ЯЗЫК:", label.newLabel.text);
		Assert.Equal("Выберите язык", self.normalLabel.text);
		// In Russian both labels are scaled to (0.7, 0.85, 1), the plain label hides itself and
		// the replacement shows upper-cased text with the suffix; English restores both.
		Assert.Equal(new Vector3(0.7f, 0.85f, 1), label.newLabel.transform.localScale);
		Assert.Equal(new Vector3(0.7f, 0.85f, 1), self.normalLabel.transform.localScale);
		Profile.Language = "English";
		label.ResetLanguage();
		self.ResetLanguage();
		Assert.True(label.gameObject.activeSelf);
		Assert.False(label.newLabel.gameObject.activeSelf);
		Assert.Equal(Vector3.one, label.newLabel.transform.localScale);
		Assert.Equal(Vector3.one, self.normalLabel.transform.localScale);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void AdsStartOnce()
	{
		TestHost.Start();
		TestHost.Frames(3);
		// Three frames after start each ad initializer has run once, not once per frame.
		Assert.Equal(1, FTGameAdLoader.calls);
		Assert.Equal(1, FTAdGlobalSetting.calls);
		Assert.Empty(PlayerLoop.exceptions);
	}
}

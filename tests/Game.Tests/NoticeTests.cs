/*
 * Exercises the notice pipeline: the startup download from the test server, the cached copy used
 * when the server is down, the notice menu's panels, the recharge and spending events with their
 * rewards and countdown, server discounts, JSON mapping, money records and the new-notice flag.
 * Tests wait with TestHost.RunUntil, on NoticeController.isWebTextLoaded for the texts and on
 * NoticeDatas.isLoaded for the images. Restart keeps the saved prefs, which is how claims, seen
 * ids and the cache are shown to persist. Event times are moved by rewriting
 * NoticeDatas.ApplicationLaunchTime, which the app's current time is counted from.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class NoticeTests
{
	/// <summary>
	/// Starts the host and waits for both the notice texts and their images.
	/// </summary>
	static void StartLoaded(bool withServer = true)
	{
		TestHost.Start(withServer);
		TestHost.RunUntil(() => NoticeController.isWebTextLoaded && NoticeDatas.isLoaded);
	}

	[Fact]
	public void StartupLoadsOnlyOnceEveryReplyIsIn_AndARestartWithTheServerDownUsesTheCache()
	{
		TestHost.Start();
		TestHost.RunUntil(() => NoticeController.isWebTextLoaded);
		// These values come from the test server: the contact data, nine notices and a 0.25
		// discount on the big energy pack.
		Assert.Equal("800012345", NoticeDatas.contactData.QQ);
		Assert.Equal(9, NoticeDatas.dataList.Count);
		Assert.Equal(0.25f, MenuShop.discountData.GetPropsDiscount("energypackB"));
		// Application time is UTC plus 8 hours, checked to within five minutes either way.
		Assert.InRange((NoticeDatas.ApplicationNowTime - DateTime.UtcNow.AddHours(8)).TotalSeconds, -300, 300);
		TestHost.RunUntil(() => NoticeDatas.isLoaded);
		Assert.Equal(4, NoticeDatas.GetTexture(TestHost.server.BaseUrl + "img/notice1.png").width);

		// With the server down, the restarted app reads the cached replies and flags them as
		// coming from the cache.
		TestHost.Restart(withServer: false);
		TestHost.RunUntil(() => NoticeController.isWebTextLoaded && NoticeDatas.isLoaded);
		Assert.True(NoticeController.INSTANCE.isDataFromCache);
		Assert.Equal(9, NoticeDatas.dataList.Count);
		Assert.Equal("service@example.com", NoticeDatas.contactData.Mail);

		// This server answers the time request with a page and the contact request with an empty
		// body. The QQ number read before is still there, and the notice menu prints it.
		TestHost.Restart(url: PageForTimeAndEmptyContact());
		TestHost.RunUntil(() => NoticeController.isWebTextLoaded && !NoticeDatas.isOnload);
		Assert.Equal("800012345", NoticeDatas.contactData.QQ);
		Host.Call("Menu/mMenuNotice", "Show");
		Assert.StartsWith("客服QQ: 800012345", Menu.INSTANCE.mMenuNotice.Content_Compain_Tels.text);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// A server that answers the time with a page and the contact data with nothing; the rest comes
	// from the test server.
	static string PageForTimeAndEmptyContact()
	{
		// An HttpListener on a free loopback port forwards each request to the test server from a
		// background thread.
		HttpListener listener = new HttpListener();
		string url = "http://127.0.0.1:" + GameServer.FreePort() + "/";
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(() =>
		{
			HttpClient client = new HttpClient();
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				// The path and query are replayed against the test server so that status codes
				// match. Only the body is replaced, for the time request ("k=time") and the
				// contact request ("para=help_str").
				string query = context.Request.Url.PathAndQuery.TrimStart('/');
				HttpResponseMessage reply = client.GetAsync(TestHost.server.BaseUrl + query).Result;
				context.Response.StatusCode = (int)reply.StatusCode;
				byte[] body = query.Contains("k=time") ? Encoding.UTF8.GetBytes("<html>busy</html>")
					: query.Contains("para=help_str") ? new byte[0] : reply.Content.ReadAsByteArrayAsync().Result;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return url;
	}

	[Theory]
	[InlineData(0, "Content_TextImage_ImgText", "新版本上线")]
	[InlineData(1, "Content_TextImage_ImgOnly", "精彩图集")]
	[InlineData(2, "Content_TextImage_TextOnly", "圣诞礼包限时开放")]
	[InlineData(5, "Content_Complain", "客服QQ: 800012345")]
	[InlineData(6, "Content_CowardTalk", "新手帮助")]
	[InlineData(7, "Content_GameStatus", "电话:400-000-1234")]
	[InlineData(8, "Content_Help", "常见问题")]
	public void NoticeMenuListsTheNotices_AndEachKindShowsItsPanel(int item, string panel, string text)
	{
		TestHost.Start();
		Host.Call("Menu/mMenuNotice", "Show");
		MenuNotice menu = Menu.INSTANCE.mMenuNotice;
		// The loading circle shows until both loads are done and the menu's 15-frame opening has
		// run.
		Assert.True(menu.loadingCircle.gameObject.activeSelf);
		TestHost.RunUntil(() => NoticeController.isWebTextLoaded && NoticeDatas.isLoaded);
		TestHost.Frames(15);
		Assert.False(menu.loadingCircle.gameObject.activeSelf);
		Assert.Equal(9, menu.items.Count);

		// Choosing an item shows that kind's panel and hides the other six.
		menu.items[item].OnChoose();
		foreach (string name in new string[] { "Content_TextImage_ImgText", "Content_TextImage_ImgOnly", "Content_TextImage_TextOnly", "Content_Complain", "Content_CowardTalk", "Content_GameStatus", "Content_Help" })
		{
			Assert.Equal(name == panel, Host.Find("Menu/mMenuNotice/" + name).activeSelf);
		}
		Assert.Contains(text, Host.Show("Menu/mMenuNotice"));
		if (panel.Contains("Img"))
		{
			// Image panels also receive the downloaded texture.
			Assert.NotNull(Host.Find("Menu/mMenuNotice/" + panel).GetComponent<ImageTextSetter>().texture.mainTexture);
		}
		Assert.Empty(PlayerLoop.exceptions);
	}

	static ProgressRewardItem[] OpenEvent(string act)
	{
		// Clicks the event entry on the mission screen and waits 15 frames for the panel to open.
		// The rows come from the matching panel.
		Host.Call("Menu/mMission/" + act, "Click");
		TestHost.Frames(15);
		return act == "rechargeAct" ? Menu.INSTANCE.mMenuRecharge.list.ToArray() : Menu.INSTANCE.mMenuConsume.list.ToArray();
	}

	[Theory]
	[InlineData("rechargeAct", "100% 20% 6%")]
	[InlineData("consumeAct", "100% 25% 10%")]
	public void EventPanelShowsTheStepsAndAClaimSurvivesARestart(string act, string percents)
	{
		StartLoaded();
		bool recharge = act == "rechargeAct";
		Func<int> money = recharge ? () => Profile.Gold : () => Profile.Cash;
		if (recharge)
		{
			// SetPaidForTest lets the purchase succeed without a store, so it is recorded as paid
			// money. The spending case uses 50 gold instead.
			IabController.SetPaidForTest(true);
			IabController.Purchase("gold", 0);
		}
		else
		{
			Profile.UpdateGold(-50);
		}
		// 31 frames, about a second, let the entry's new mark update.
		TestHost.Frames(31);
		GameObject newMark = Host.Find("Menu/mMission/" + act).GetComponent<ChinaAct>().newObject;
		Assert.True(newMark.activeSelf);
		ProgressRewardItem[] rows = OpenEvent(act);
		Assert.Equal(3, rows.Length);
		Assert.Equal(percents, string.Join(" ", Array.ConvertAll(rows, r => r.percentLabel.text)));
		// Only the first step, which has been reached, has a claim button.
		Assert.Equal(new[] { true, false, false }, Array.ConvertAll(rows, r => r.rewardButton.activeSelf));

		int before = money();
		rows[0].SendMessage("Reward");
		// The first step's reward is 20 gold for recharge and 3000 cash for spending. Claiming it
		// also clears the entry's new mark.
		Assert.Equal(before + (recharge ? 20 : 3000), money());
		Assert.False(rows[0].rewardButton.activeSelf);
		Assert.True(rows[0].rewardedObj.activeSelf);
		Assert.False(newMark.activeSelf);

		// After a restart the claimed step still shows as rewarded.
		TestHost.Restart();
		TestHost.RunUntil(() => NoticeController.isWebTextLoaded);
		rows = OpenEvent(act);
		Assert.Equal("100%", rows[0].percentLabel.text);
		Assert.False(rows[0].rewardButton.activeSelf);
		Assert.True(rows[0].rewardedObj.activeSelf);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Opened twice, the panel closes once at the end; closed before the end, it stays closed. Either
	// way the main screen's tag is back.
	[Theory]
	[InlineData("rechargeAct", false)]
	[InlineData("consumeAct", false)]
	[InlineData("rechargeAct", true)]
	[InlineData("consumeAct", true)]
	public void EventCountdownTurnsRedUnderTenMinutes_AndItsEndClosesThePanelAndTheEntry(string act, bool closed)
	{
		StartLoaded();
		MenuAbs panel = act == "rechargeAct" ? (MenuAbs)Menu.INSTANCE.mMenuRecharge : Menu.INSTANCE.mMenuConsume;
		OpenEvent(act);
		if (!closed)
		{
			panel.BackClick();
			TestHost.Frames(15);
			OpenEvent(act);
		}
		UILabel remain = act == "rechargeAct" ? Menu.INSTANCE.mMenuRecharge.labelRemainTime : Menu.INSTANCE.mMenuConsume.labelRemainTime;
		DateTime end = NoticeDatas.GetApplicationDate(1893427200000);
		foreach (int left in new int[] { 606, 600 })
		{
			// The app's current time is the launch time plus Time.realtimeSinceStartup, so this
			// leaves exactly `left` seconds until the end. 31 frames later, 606 reads 00:10:05 and
			// 600 reads 00:09:59.
			NoticeDatas.ApplicationLaunchTime = end.AddSeconds(-left - Time.realtimeSinceStartup);
			TestHost.Frames(31);
			Assert.StartsWith(left > 600 ? "00:10:" : "00:09:", remain.text);
			// The countdown turns red at 600 seconds or less.
			Assert.Equal(left <= 600, remain.color == Color.red);
		}
		if (closed)
		{
			panel.BackClick();
			TestHost.Frames(15);
		}
		// Putting the end at the current time closes the panel if it is open and hides the entry.
		NoticeDatas.ApplicationLaunchTime = end.AddSeconds(-Time.realtimeSinceStartup);
		TestHost.Frames(31);
		Assert.False(Host.Find("Menu/mMission/" + act).activeSelf);
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal(MenuMission.MTag, Menu.INSTANCE.currentMenuTag);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// The server's discount of 0.25 on the big pack makes 20 gold 16.
	[Theory]
	[InlineData(true, "16g")]
	[InlineData(false, "20g")]
	public void EnergySalesShowsThePriceLessTheServersDiscount(bool withServer, string price)
	{
		StartLoaded(withServer);
		Host.Call("Menu/mEnergySales", "Show");
		// Without the server there is no discount, so the big pack shows its base price of 20
		// gold. The small pack has no discount in either case.
		Assert.Equal(price, Menu.INSTANCE.mEnergySales.PriceBig.text);
		Assert.Equal("3g", Menu.INSTANCE.mEnergySales.PriceSmall.text);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Theory]
	[InlineData("[{\"id\":4,\"type\":3,\"noticeTitle\":\"t\",\"startTime\":\"1\",\"endTime\":\"2\",\"value\":[{\"Amount\":\"6\",\"Reward\":\"gold,20\"}]}]", 1, "steps 1")]
	[InlineData("[{\"id\":5,\"type\":4,\"startTime\":\"1\",\"endTime\":\"2\",\"value\":[]},{\"id\":1,\"type\":1,\"noticeContent\":\"c\"}]", 2, "steps 0")]
	[InlineData("[{\"id\":3,\"type\":2,\"noticeTitle\":\"t\",\"folder\":\"shengdan\"}]", 1, "shengdan")]
	[InlineData("not json", 0, "")]
	public void MapJsonKeepsEachNoticeAndTheEventStepsOrFestivalFolder(string json, int notices, string objects)
	{
		// MapJson works on the static notice data without a running host.
		NoticeDatas.MapJson(json);
		Assert.Equal(notices, NoticeDatas.dataList.Count);
		// Type 3 and type 4 notices keep their value arrays as steps, type 2 keeps its folder
		// name, and text that does not parse leaves both collections empty.
		Assert.Equal(objects, string.Join(",", NoticeDatas.msgObjectDict.Values.Select(v => v is NoticeData_Steps ? "steps " + ((NoticeData_Steps)v).value.Length : v)));
	}

	[Fact]
	public void AFreshStartReadsNothingCachedAsNoNoticesWithoutAnErrorLine()
	{
		TextWriter stdout = Console.Out;
		// The start's console output is captured and restored in finally, so the console is given
		// back even if the start fails.
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			TestHost.Start(withServer: false);
		}
		finally
		{
			Console.SetOut(stdout);
		}
		Assert.Empty(NoticeDatas.dataList);
		// With nothing cached, no MapJson error line is written.
		Assert.DoesNotContain("MapJson", log.ToString());
	}

	[Fact]
	public void ApplicationDateIsUtcPlusEightHours()
	{
		// 86400000 ms is one day after the epoch, and adding 8 hours gives 08:00 on that day.
		Assert.Equal(new DateTime(1970, 1, 2, 8, 0, 0), NoticeDatas.GetApplicationDate(86400000));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void MoneyCountsOnlyInsideTheEventWindow(bool gems)
	{
		StartLoaded();
		IabController.SetPaidForTest(true);
		if (gems)
			Profile.UpdateGold(-7);
		else
			IabController.Purchase("gold", 1);
		long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		// Bounds are passed as millisecond strings.
		Func<long, long, float> sum = (from, to) => gems ? MoneyRecords.INSTANCE.GetGemAmount(from + "", to + "") : MoneyRecords.INSTANCE.GetRMBAmount(from + "", to + "");
		// Records carry the current time, so a window of 10 minutes either side counts them, while
		// windows wholly before or after count nothing. Purchase("gold", 1) records 12 in paid
		// money.
		Assert.Equal(gems ? 7 : 12, sum(now - 600000, now + 600000));
		Assert.Equal(0, sum(now - 1200000, now - 600000));
		Assert.Equal(0, sum(now + 600000, now + 1200000));
	}

	[Fact]
	public void ANoticeIdNotSeenBeforeIsNew()
	{
		StartLoaded();
		// On a first start the notice ids are unseen, so there are new notices. After a restart
		// they are remembered as seen.
		Assert.True(NoticeDatas.HaveNewNotice);
		TestHost.Restart();
		TestHost.RunUntil(() => NoticeController.isWebTextLoaded);
		Assert.False(NoticeDatas.HaveNewNotice);
	}

	// Events 4 and 5 run from 2026-01-01 to 2030-01-01, server time; with no notices there is no event.
	[Theory]
	[InlineData(true, 0, true)]
	[InlineData(true, -3650, false)]
	[InlineData(true, 3650, false)]
	[InlineData(false, 0, false)]
	public void EventEntryShowsOnlyWhileItsEventRuns(bool withServer, int days, bool shows)
	{
		TestHost.Start(withServer);
		TestHost.Frames(1);
		// Before the notices load, the entries stay hidden.
		Assert.False(Host.Find("Menu/mMission/rechargeAct").activeSelf);
		TestHost.RunUntil(() => NoticeController.isWebTextLoaded);
		// Shifting the launch time by ten years either way puts server time outside the event
		// window.
		NoticeDatas.ApplicationLaunchTime = NoticeDatas.ApplicationLaunchTime.AddDays(days);
		TestHost.Frames(1);
		Assert.Equal(shows, Host.Find("Menu/mMission/rechargeAct").activeSelf);
		Assert.Equal(shows, Host.Find("Menu/mMission/consumeAct").activeSelf);
		Assert.Empty(PlayerLoop.exceptions);
	}
}

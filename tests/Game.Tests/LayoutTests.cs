/*
 * Drives the layout components, the platform pick, the menu cameras, the FPS label,
 * self-destroying coins and the month-card badge through a running test host. Tests resize the
 * fake screen and step frames between checks. Each test starts the host afresh, reads results back
 * by scene path and ends by checking that no frame threw. The expected numbers follow from a UI
 * height of 640 units and the 16:9 reference ratio.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LayoutTests
{
	/// <summary>
	/// Looks the object up by its scene path and returns its component of type T.
	/// </summary>
	static T Get<T>(string path) where T : Component
	{
		return Host.Find(path).GetComponent<T>();
	}

	static Vector3 Scale(string path)
	{
		return Host.Find(path).transform.localScale;
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// A tolerance of 0.01 on the distance between the vectors absorbs float rounding, and on
		// failure the message prints the actual vector.
		Assert.True((expected - actual).magnitude < 0.01f, $"{actual.x} {actual.y} {actual.z}");
	}

	// A launch clears the screen to 1280x720; the helpers re-apply on their next Update.
	static void Resize(int width, int height)
	{
		Screen.SetResolution(width, height, false);
		TestHost.Frames(1);
	}

	[Fact]
	public void LayoutHelpersFollowTheScreenAfterAResize()
	{
		TestHost.Start();
		// Width is 640 * ratio: 853.33 at 4:3, 1137.78 at 16:9; against 16:9 the ratio scale is 0.75, then 1.
		foreach (var (w, h, offsetX, fullX, ratio) in new[] { (1024, 768, 213.33, 8.53, 0.75), (1920, 1080, 284.44, 11.38, 1.0) })
		{
			Resize(w, h);
			// 213.33 and 284.44 are a quarter of the UI widths 853.33 and 1137.78.
			Assert.Equal(offsetX, Host.Find("Layout/OffsetByPercent").transform.localPosition.x, 2);
			// 853.33 / 100 = 8.53, and with the constraint on, x and y share that scale. Full-Y
			// gives 640 / 100 = 6.4 at either ratio.
			Near(new Vector3((float)fullX, (float)fullX, 1), Scale("Layout/ScaleByUIFullX"));
			Near(new Vector3(6.4f, 6.4f, 1), Scale("Layout/ScaleByUIFullY"));
			Near(new Vector3((float)ratio, (float)ratio, (float)ratio), Scale("Layout/ScaleByUIRatio"));
			// The camera size is 3 times the ratio scale, so it is 2.25 at 4:3.
			Assert.Equal(3 * ratio, Get<Camera>("Layout/Camera").orthographicSize, 2);
		}
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void UnconstrainedAxesFillTheirOwnSideAndDisabledAxesKeepTheirScale()
	{
		TestHost.Start();
		ScaleByUIFullX fullX = Get<ScaleByUIFullX>("Layout/ScaleByUIFullX");
		fullX.IsConstraint = false;
		fullX.OriginY = 50;
		fullX.OriginX = 200;
		fullX.IsScaleX = false;
		ScaleByUIFullY fullY = Get<ScaleByUIFullY>("Layout/ScaleByUIFullY");
		fullY.IsConstraint = false;
		fullY.OriginX = 200;
		fullY.OriginY = 50;
		fullY.IsScaleY = false;
		// The launch already laid these out at 1280x720, so an axis that is switched off keeps
		// that value when the resize re-applies.
		Resize(1024, 768);
		// X kept from 1280x720 (1137.78 / 100); Y is 640 / 50.
		Near(new Vector3(11.38f, 12.8f, 1), Scale("Layout/ScaleByUIFullX"));
		// X is 853.33 / 200; Y kept at 640 / 100.
		Near(new Vector3(4.27f, 6.4f, 1), Scale("Layout/ScaleByUIFullY"));
	}

	[Fact]
	public void InverseAndPowReshapeTheRatioScale()
	{
		TestHost.Start();
		ScaleByUIRatio ratio = Get<ScaleByUIRatio>("Layout/ScaleByUIRatio");
		ratio.Inverse = true;
		// Inverse divides the 16:9 reference by the screen ratio, and pow 0.5 takes the square
		// root. With IsScaleY off, y stays at its launch value.
		ratio.pow = 0.5f;
		ratio.IsScaleY = false;
		ScaleCamSizeByUIRatio cam = Get<ScaleCamSizeByUIRatio>("Layout/Camera");
		cam.Inverse = true;
		// CalcPow lets pow apply to the camera size as well.
		cam.CalcPow = true;
		cam.pow = 2;
		Resize(1024, 768);
		// sqrt(1.778 / 1.333) = 1.155; Y kept at 1 from 16:9.
		Near(new Vector3(1.155f, 1, 1.155f), Scale("Layout/ScaleByUIRatio"));
		// 3 / 0.75^2 = 5.333.
		Assert.Equal(5.333, Get<Camera>("Layout/Camera").orthographicSize, 3);
	}

	[Fact]
	public void ResizeToUILabelCoversTheLabelsLinesPlusOffsets()
	{
		TestHost.Start();
		ResizeToUILabel resize = Get<ResizeToUILabel>("Layout/ResizeToUILabel");
		resize.label.text = "ab\nabcd";
		resize.label.transform.localScale = new Vector3(20, 30, 1);
		resize.offsetX = 10;
		TestHost.Frames(1);
		// The longest line, "abcd", has 4 characters at x scale 20, and adding offsetX 10 gives
		// 90. Two lines at y scale 30 give 60.
		Assert.Equal(new Vector3(90, 60, 1), resize.transform.localScale);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// No screen can tie: the midpoint of two neighbouring class ratios is no float, so cases sit either side of one.
	[Theory]
	[InlineData(1024, 768, Constants.IPad)]
	[InlineData(1920, 1080, Constants.Android)]
	[InlineData(1777, 1000, Constants.IPhone5)]
	[InlineData(1416, 1000, Constants.IPad)]
	[InlineData(1417, 1000, Constants.IPhone4)]
	public void PlatformIsTheNearestRatioPickedOnce(int width, int height, int platform)
	{
		TestHost.Start();
		Screen.SetResolution(width, height, false);
		Assert.Equal(platform, Constants.Platform);
		// A square screen would fit another class, so getting the same answer shows the platform
		// is fixed when it is first read.
		Screen.SetResolution(height, height, false);
		Assert.Equal(platform, Constants.Platform);
	}

	[Fact]
	public void MenuCamerasSwitchAndTheSceneAndParticleFollow()
	{
		TestHost.Start();
		// Active flags of the scene camera, guns 1-3, gun 1's particle, the scene object.
		string[] names = { "sceneCamera", "gunCamera1", "gunCamera2", "gunCamera3", "cam1Particle", "sceneObj" };
		foreach (var (method, state) in new[] { ("ShowCameraGun1", "010010"), ("ShowCameraGun3", "010110"), ("HideCameraGun3", "010010"),
			("ShowCameraGun2", "001000"), ("ShowCameraScene", "100001"), ("HideAllCamera", "000000") })
		{
			Host.Call("Menu/mCameraController", method);
			TestHost.Frames(1);
			Assert.Equal(state, string.Concat(names.Select(n => Host.Find("Menu/mCameraController/" + n).activeSelf ? "1" : "0")));
		}
		// Hiding all the cameras also disables the tween on gun 1's camera.
		Assert.False(Get<MenuCameraController>("Menu/mCameraController").cam1Tweener.enabled);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void FpsLabelCountsRealTimeFramesEvenWhenPaused()
	{
		TestHost.Start();
		Time.timeScale = 0;
		TestHost.Frames(20);
		// With Time.timeScale at 0, scaled time is paused, yet the count goes on. The label first
		// reads 0 FPS, and after 40 frames it matches the host's 30 frames a second.
		Assert.Contains("0 FPS", GUI.labels);
		TestHost.Frames(20);
		Assert.Contains(GUI.labels, l => l == "30 FPS" || l == "31 FPS");
		// The host's text dump of the Layout tree shows the GUI label beginning with 3.
		Assert.Contains("GUI \"3", Host.Show("Layout"));
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void DestroySelfRemovesTheCoinsAfterTheirTimeButNotWhilePaused()
	{
		TestHost.Start();
		GameObject effect = Host.Find("Menu/goldEffect");
		// Coins live 0.5 s plus a 0.03 s stagger each.
		Host.Call("Menu/goldEffect", "Show", "2");
		Time.timeScale = 0;
		// With scaled time stopped, 60 frames destroy nothing.
		TestHost.Frames(60);
		Assert.Equal(2, effect.GetComponentsInChildren<DestroySelf>(true).Length);
		Time.timeScale = 1;
		// At 30 frames a second, 14 frames (0.47 s) fall short of the first coin's 0.5 s, and 17
		// frames (0.57 s) pass both lifetimes, 0.5 s and 0.53 s.
		TestHost.Frames(14);
		Assert.Equal(2, effect.GetComponentsInChildren<DestroySelf>(true).Length);
		TestHost.Frames(3);
		Assert.Empty(effect.GetComponentsInChildren<DestroySelf>(true));
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void MonthCardBadgeFollowsRewardsToReceive()
	{
		TestHost.Start();
		GameObject badge = Host.Find("MonthCardController/MonthCardButton/newObject");
		Assert.False(badge.activeSelf);
		// The card runs until 2100 and today's reward is unclaimed; the start loads it once the time is in.
		PlayerPrefs.SetString("monthCardEnd", "4102444800000");
		TestHost.RunUntil(() => NoticeController.isWebTextLoaded);
		// 31 frames, just over a second, let the badge refresh before it is read.
		TestHost.Frames(31);
		Assert.True(badge.activeSelf);
		// A card that ended yesterday has no reward left.
		PlayerPrefs.SetString("monthCardEnd", (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 86400000L).ToString());
		Host.Call("MonthCardController", "LoadData");
		TestHost.Frames(31);
		Assert.False(badge.activeSelf);
		PlayerPrefs.DeleteKey("monthCardEnd");
		// With no end time saved there is no card, so the badge stays off.
		Host.Call("MonthCardController", "LoadData");
		TestHost.Frames(31);
		Assert.False(badge.activeSelf);
		Assert.Empty(PlayerLoop.exceptions);
	}
}

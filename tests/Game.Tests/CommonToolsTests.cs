/*
 * Pins the pure helpers of CommonTools and one Constants lookup with fixed inputs and expected
 * outputs, so none of these tests starts the game host. The cases cover the saved-value checker,
 * the character-shift string codec, reward string arithmetic and formatting, time and level maths,
 * snapping, angle wrapping, vector parsing, epoch conversion, GB2312 text and the list of locally
 * shipped weapons.
 */
using System;
using UnityEngine;
using Xunit;

public class CommonToolsTests
{
	[Fact]
	public void CheckersStoreSevenTimesPlusAnOffsetAndReverse()
	{
		// 10 * 7 + 137 = 207, and reversing 102 gives (102 - 137) / 7 = -5, so a negative result
		// comes back as it is. The long overload keeps values past the int range and reverses them
		// exactly.
		Assert.Equal(207, CommonTools.GetChecker(10));
		Assert.Equal(-5, CommonTools.ReverseChecker(102));
		Assert.Equal(21032252144L, CommonTools.GetChecker(3000000000L));
		Assert.Equal(3000000000L, CommonTools.ReverseChecker(21032252144L));
	}

	[Fact]
	public void EncodingShiftsEachCharByElevenAndDecodingShiftsBack()
	{
		// 'A' (65) plus 11 is 'L' (76), and '1' (49) plus 11 is '<' (60).
		Assert.Equal("L<", CommonTools.EncodeString("A1"));
		Assert.Equal(123, CommonTools.DecodeStringToInt(CommonTools.EncodeString(123)));
		Assert.Equal(1.5f, CommonTools.DecodeStringToFloat(CommonTools.EncodeString(1.5f)));
		Assert.Equal("Ghost", CommonTools.DecodeString(CommonTools.EncodeString("Ghost")));
		// A string that does not decode to a number gives 0 instead of throwing.
		Assert.Equal(0, CommonTools.DecodeStringToInt("x"));
	}

	[Theory]
	[InlineData("gold,5", "gold,3;cash,1", "gold,8;cash,1")]
	[InlineData(" ", "cash,1", "cash,1")]
	[InlineData("gold,5", "", "gold,5")]
	[InlineData("gold,x", "gold,2", "gold,2")]
	public void AddRewardSumsEqualNames(string a, string b, string sum)
	{
		Assert.Equal(sum, CommonTools.AddReward(a, b));
	}

	[Theory]
	[InlineData("gold,5;cash,12", "g+5\n\nc+12")]
	[InlineData("mystery,2;silver,x", "mystery\n\nv+0")]
	public void RewardStringsBecomeIconLines(string reward, string text)
	{
		Assert.Equal(text, CommonTools.ConvertRewardString(reward));
	}

	[Theory]
	[InlineData("gold,0;cash,3", "cash,3")]
	[InlineData("cash,3;gold,x;silver,2", "cash,3;silver,2")]
	[InlineData("cash,3;gold,0", "cash,3")]
	public void UnusedRewardsAreDropped(string reward, string kept)
	{
		Assert.Equal(kept, CommonTools.RemoveUnusedRewardString(reward));
	}

	[Fact]
	public void FormatTimeShowsHoursAndDaysOnlyWhenNonzero()
	{
		// 3725 s is 1 h 2 min 5 s, while 65 s has no hours, so the int form drops that field. The
		// TimeSpan form drops days when they are zero but keeps hours as "00".
		Assert.Equal("1:02:05", CommonTools.FormatTime(3725));
		Assert.Equal("01:05", CommonTools.FormatTime(65));
		Assert.Equal("1:02:03:04", CommonTools.FormatTime(new TimeSpan(1, 2, 3, 4)));
		Assert.Equal("00:05:06", CommonTools.FormatTime(new TimeSpan(0, 0, 5, 6)));
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(600, 10)]
	[InlineData(1200, 8)]
	[InlineData(3600, 15)]
	[InlineData(5400, 18)]
	[InlineData(10800, 23)]
	public void TimeCostGoldByTier(int seconds, int gold)
	{
		Assert.Equal(gold, CommonTools.GetTimeCostGold(seconds));
	}

	[Theory]
	[InlineData(0, 1, 0)]
	[InlineData(29, 1, 0.967)]
	[InlineData(45, 2, 0.5)]
	[InlineData(60, 3, 0)]
	[InlineData(1734, 16, 0.993)]
	public void LevelAndProgressFromExp(int exp, int level, double percent)
	{
		Assert.Equal(level, CommonTools.GetLevel(exp));
		Assert.Equal(percent, CommonTools.GetLevelPercent(exp), 3);
	}

	[Fact]
	public void ApproximateSnapsToTheNearestTiesLow()
	{
		float[] steps = { 0, 5, 10 };
		// 7.5 lies halfway between 5 and 10 and snaps to the lower step. Values outside the steps
		// clamp to the ends, a single step is returned whatever the value, and an empty array
		// returns the value unchanged.
		Assert.Equal(5, CommonTools.Approximate(7.5f, steps));
		Assert.Equal(10, CommonTools.Approximate(8, steps));
		Assert.Equal(0, CommonTools.Approximate(-1, steps));
		Assert.Equal(10, CommonTools.Approximate(11, steps));
		Assert.Equal(9, CommonTools.Approximate(3, new float[] { 9 }));
		Assert.Equal(3, CommonTools.Approximate(3, new float[0]));
	}

	[Fact]
	public void WrapAngleBringsAnglesIntoPlusMinus180()
	{
		// 540 - 360 = 180, which stays +180 rather than becoming -180.
		Assert.Equal(-90, CommonTools.WrapAngle(270));
		Assert.Equal(90, CommonTools.WrapAngle(-270));
		Assert.Equal(180, CommonTools.WrapAngle(540));
	}

	[Theory]
	[InlineData("1.5,-2,3", 1.5f, -2f, 3f)]
	[InlineData("1,x,3", 1f, 0f, 0f)]
	[InlineData("1,2", 1f, 2f, 0f)]
	public void StringToVector3KeepsWhatWasReadBeforeBadInput(string text, float x, float y, float z)
	{
		Assert.Equal(new Vector3(x, y, z), CommonTools.StringToVector3(text));
	}

	[Fact]
	public void FromJavaMillisCountsFromTheUnixEpochInUtc()
	{
		// 86400000 ms is one day after the epoch. The string overload parses the number and throws
		// FormatException on non-digits.
		Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc), CommonTools.FromJavaMillis("86400000"));
		Assert.Equal(DateTimeKind.Utc, CommonTools.FromJavaMillis(1500L).Kind);
		// DateTime equality compares ticks and ignores Kind, so a value of unspecified kind can be
		// compared with the UTC result.
		Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 1, 500), CommonTools.FromJavaMillis(1500L));
		Assert.Throws<FormatException>(() => CommonTools.FromJavaMillis("abc"));
	}

	[Fact]
	public void Gb2312RoundTripKeepsChineseText()
	{
		// Non-ASCII text survives conversion to GB2312 bytes and back.
		Assert.Equal("中文abc", CommonTools.GB2312ToUtf8(CommonTools.Utf8ToGB2312("中文abc")));
	}

	[Theory]
	[InlineData("M629", true)]
	[InlineData("UTS15", true)]
	[InlineData("Ghost", false)]
	public void OnlyTheShippedWeaponsAreLocal(string weapon, bool local)
	{
		Assert.Equal(local, Constants.WeaponAssetIsLocal(weapon));
	}
}

/*
 * Static helpers used across the game: integer check codes, vector and angle conversion,
 * character-shift string encoding, time formatting, Unix-millisecond dates, gold cost by time,
 * experience levels, reward strings and text re-encoding. Reward strings are lists of
 * "name,quantity" entries split by ';'. AddReward, ConvertRewardString and
 * RemoveUnusedRewardString all parse this form. ConvertRewardString maps names to glyphs through
 * GetFontChar.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
public class CommonTools
{
	public static int GetChecker(int number)
	{
		
		// Maps n to 7n+137, which ReverseChecker undoes: 5 gives 172, and (172-137)/7 gives 5
		// back.
		return number * 7 + intCheckerAdd;
	}
	public static int ReverseChecker(int checker)
	{
		return (checker - intCheckerAdd) / 7;
	}
	private static int intCheckerAdd = 137;
	
	
	public static long GetChecker(long number)
	{
		
		return number * 7L + longCheckerAdd;
	}
	public static long ReverseChecker(long checker)
	{
		return (checker - longCheckerAdd) / 7L;
	}
	private static long longCheckerAdd = 32252144L;
	
	
	public static long Min(long n1, long n2)
	{
		return (n1 > n2)?n2:n1;
	}
	
	public static string Vector3ToString(Vector3 vec)
	{
		return vec.x + "," + vec.y + "," + vec.z;	
	}
	public static Vector3 StringToVector3(string str)
	{
		// Expects "x,y,z". If a part is missing or cannot be parsed, the exception is logged and
		// the components parsed before it are kept, with the rest left at zero.
		string[] s = str.Split(new char[]{','});
		
		Vector3 result = Vector3.zero;
		try
		{
			result.x = float.Parse(s[0]);
			result.y = float.Parse(s[1]);
			result.z = float.Parse(s[2]);
		}
		catch(Exception e)
		{
			Debug.LogException(e);	
		}
		
		return result;
	}
	/// <summary>
	/// Brings an angle into -180 to 180 by whole turns: 370 gives 10 and -190 gives 170.
	/// </summary>
	public static float WrapAngle(float angle)
	{
		while (angle>180f)
			angle-= 360f;
		while (angle<-180f)
			angle+= 360f;
		return angle;
	}
	public static Vector3 WrapAngleY(Vector3 eulerAngle)
	{
		while (eulerAngle.y>180f)
			eulerAngle.y-= 360f;
		while (eulerAngle.y<-180f)
			eulerAngle.y+= 360f;
		
		return eulerAngle;
	}
	static int[] expNeedArray = new int[] {
		30, 30, 60, 90, 100, 105, 110, 115, 120, 125, 130, 135, 140, 145, 150
	};
	/// <summary>
	/// Snaps value to the nearest entry of an ascending array, clamping at both ends. An exact
	/// midpoint goes to the lower entry. For example, with {0,10,20} the value 14 gives 10 and 16
	/// gives 20. An empty array returns value unchanged.
	/// </summary>
	public static float Approximate(float value, float[] array)
	{
		if (array.Length <= 0)
		{
			return value;
		}
		if (array.Length <= 1)
		{
			return array[0];
		}
		if (value <= array[0])
		{
			return array[0];
		}
		if (value >= array[array.Length - 1])
		{
			return array[array.Length - 1];
		}
		for (int i = 1; i < array.Length; i++)
		{
			if (value <= array[i])
			{
				if (value <= (array[i-1] + array[i]) / 2)
				{
					return array[i-1];
				}
				return array[i];
			}
		}
		return value;
	}
	public static float SlowTimeScale
	{
		get
		{
			// Time scale, but never below 0.5.
			return Mathf.Max(Time.timeScale, 0.5f);
		}
	}
	private const int codeOffset = 11;
	
	
	public static string EncodeString<T>(T obj)
	{
		return EncodeString(obj.ToString());
	}
	public static string EncodeString(UnityEngine.Object obj)
	{
		return EncodeString(obj.ToString());
	}
	/// <summary>
	/// Raises each character code by codeOffset; the Decode methods subtract it again.
	/// </summary>
	public static string EncodeString(string str)
	{
		string result = string.Empty;
		for (int i = 0; i < str.Length; i++)
		{
			result += (char)(str[i] + codeOffset);
		}
		return result;
	}
	public static int DecodeStringToInt(string str)
	{
		string result = string.Empty;
		for (int i = 0; i < str.Length; i++)
		{
			result += (char)(str[i] - codeOffset);
		}
		
		int intResult = 0;
		try
		{
			// Text that cannot be parsed after decoding yields 0 rather than an exception.
			intResult = System.Int32.Parse(result);
		}
		catch(Exception)
		{
			
		}
		return intResult;
	}
	public static float DecodeStringToFloat(string str)
	{
		string result = string.Empty;
		for (int i = 0; i < str.Length; i++)
		{
			result += (char)(str[i] - codeOffset);
		}
		float floatResult = 0;
		try
		{
			floatResult = System.Single.Parse(result);
		}
		catch(Exception)
		{
			
		}
		return floatResult;
	}
	public static string DecodeString(string str)
	{
		string result = string.Empty;
		
		for (int i = 0; i < str.Length; i++)
		{
			result += (char)(str[i] - codeOffset);
		}
		return result;
	}
	
	
	/// <summary>
	/// Cuts s to at most length characters; null gives an empty string. A length of zero or less is
	/// logged as an error, but the method carries on.
	/// </summary>
	public static string SubString(string s, int length = 5)
	{
		if (s != null)
		{
			if (length <= 0)
			{
				Debug.LogError("error length");
			}
			if (s.Length <= length)
			{
				return s;
			}
			return s.Substring(0, length);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Gives "mm:ss", with hours added in front only when there are some: 3725 gives "1:02:05" and
	/// 125 gives "02:05".
	/// </summary>
	public static string FormatTime(int seconds)
	{
		string result = string.Empty;
		int h = seconds / 3600;
		seconds -= h * 3600;
		int m = seconds / 60;
		seconds -= m * 60;
		result = m.ToString("#00") + ":" + seconds.ToString("#00");
		if (h > 0)
		{
			result = h + ":" + result;
		}
		
		return result;
	}
	public static string FormatTime(TimeSpan timeSpan)
	{
		string result = string.Empty;
		// Days appear only when nonzero: 1 day, 2 h, 3 min and 4 s gives "1:02:03:04".
		if (timeSpan.Days > 0)
		{
			result = result + timeSpan.Days + ":";
		}
		result = result + timeSpan.Hours.ToString("#00") + ":";
		result = result + timeSpan.Minutes.ToString("#00") + ":";
		result = result + timeSpan.Seconds.ToString("#00");
		return result;
	}
	
	public static DateTime FromJavaMillis(string millisecondsStr)
	{
		long milliseconds = long.Parse(millisecondsStr);
		DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		// Milliseconds since the Unix epoch in UTC; a DateTime tick is 100 ns, so there are 10,000
		// ticks per millisecond.
		long ticks = epoch.Ticks + milliseconds * 10000L;
		return new DateTime(ticks, DateTimeKind.Utc);
	}
	public static DateTime FromJavaMillis(long milliseconds)
	{
		DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		long ticks = epoch.Ticks + milliseconds * 10000L;
		return new DateTime(ticks, DateTimeKind.Utc);
	}
	
	/// <summary>
	/// Piecewise cost in tiers. Each tier adds the rounded-up count of steps past its start, with
	/// steps of 120 s (at 2 each), 240, 360, 720 and 1200 s. For example, 300 s gives 2·ceil(2.5) =
	/// 6 and 1000 s gives 5 + ceil(400/240) = 7.
	/// </summary>
	public static int GetTimeCostGold(float seconds)
	{
		if (seconds <= 0)
		{
			return 0;
		}
		else if (seconds <= 600)
		{
			return 2 * Mathf.CeilToInt(seconds / (120f));
		}
		else if (seconds <= 1800)
		{
			return 5 + 1 * Mathf.CeilToInt((seconds - 600f) / (240f));
		}
		else if (seconds <= 3600)
		{
			return 10 + 1 * Mathf.CeilToInt((seconds - 1800f) / (360));
		}
		else if (seconds <= 7200)
		{
			return 15 + 1 * Mathf.CeilToInt((seconds - 3600f) / (720));
		}
		else 
		{
			return 20 + 1 * Mathf.CeilToInt((seconds - 7200f) / (1200));
		}
	}
	
	/// <summary>
	/// Level is 1-based. Levels past the table, and levels below 1, need 150.
	/// </summary>
	public static int GetLevelNeedExp(int level)
	{
		level --;
		if (level >= expNeedArray.Length || level < 0)
		{
			return 150;
		}
		return expNeedArray[level];
	}
	
	/// <summary>
	/// Subtracts each level's need until the experience goes negative. For example, 50 goes 50 → 20
	/// → -10, stopping at level 3, and the method returns 2; 0 returns 1.
	/// </summary>
	public static int GetLevel(int exp)
	{
		int level = 1;
		while (exp >= 0)
		{
			exp -= GetLevelNeedExp(level);
			level ++;
		}
		return level - 1;
	}
	/// <summary>
	/// Same walk as GetLevel, then adds the last need back. For 50, that leaves 20 of the 30 needed
	/// at level 2, so it returns about 0.667.
	/// </summary>
	public static float GetLevelPercent(int exp)
	{
		int level = 1;
		while (exp >= 0)
		{
			exp -= GetLevelNeedExp(level);
			level ++;
		}
		level --;
		int levelExp = GetLevelNeedExp(level);
		exp += levelExp;
		return (float)exp / levelExp;
	}
	public static string AddReward(string rewardA, string rewardB)
	{
		
		Dictionary<string, int> dic = new Dictionary<string, int>();
		// A blank side returns the other string unchanged, without parsing.
		if (rewardA.Trim().Equals(string.Empty))return rewardB;
		if (rewardB.Trim().Equals(string.Empty)) return rewardA;
		string rawRewards = rewardA + ";" + rewardB;
		
		string[] rewards = rawRewards.Split(new char[]{';'});
		foreach (string rewardStr in rewards)
		{
			
			string[] ss = rewardStr.Split(new char[]{','});
			
			int quantity = 0;
			try
			{
				// An entry with no quantity, or with one that cannot be parsed, counts as 0 but
				// its name is still kept.
				quantity = int.Parse(ss[1]);
			}
			catch(Exception)
			{
				quantity = 0;
			}
			
			if (dic.ContainsKey(ss[0]))
			{
				
				int oldQuantity = dic[ss[0]];
				dic[ss[0]] = oldQuantity + quantity;
			}
			else
			{
				
				dic.Add(ss[0],quantity);
			}
		}
		
		string result = string.Empty;
		foreach (string key in dic.Keys)
		{
			
			result += key + "," + dic[key] + ";";
		}
		
		// Drops the trailing ';'. For example, "gold,5;cash,2" plus "gold,3" yields entries gold,8
		// and cash,2.
		return result.Substring(0,result.Length - 1);
	}
	
	public static string ConvertRewardString(string reward)
	{
		string itemNameS = string.Empty;
		string[] rewards = reward.Split(new char[]{';'});
		foreach (string r in rewards)
		{
			string[] rs = r.Split(new char[]{','});
			int n = 0;
			try
			{
				n = int.Parse(rs[1]);
			}
			catch(Exception)
			{
				n = 0;
			}
			char ch = CommonTools.GetFontChar(rs[0]);
			// '0' from GetFontChar means the name has no glyph, so the raw name is shown without
			// its count.
			if (ch == '0')
			{	
				
				
				itemNameS += rs[0] + "\n\n";
			}
			else
			{
				
				
				itemNameS += ch + "+" + n + "\n\n";
			}
		}
		
		// Removes the last "\n\n": "gold,5;cash,2" becomes "g+5", a blank line, then "c+2".
		itemNameS = itemNameS.Substring(0, itemNameS.Length - 2);
		return itemNameS;
	}
	
	public static string RemoveUnusedRewardString(string reward)
	{
		string result = string.Empty;
		string[] rewards = reward.Split(new char[]{';'});
		int l = rewards.Length;
		for (int i = 0; i < l; i++)
		{
			string r = rewards[i];
			string[] rs = r.Split(new char[]{','});
			int n;
			try
			{
				n = int.Parse(rs[1]);
			}
			catch(Exception)
			{
				n = 0;
			}
			// Entries whose quantity is zero or cannot be parsed are dropped; for example,
			// "gold,5;cash,0" gives "gold,5".
			if (n != 0)
			{
				result += rs[0] + "," + n;
				if (i != l - 1)
				{
					result += ";";	
				}
			}
		}
		// A dropped last entry leaves its separator behind.
		return result.TrimEnd(';');
	}
	
	
	/// <summary>
	/// Returns the font glyph for a reward name, or '0' when there is none.
	/// </summary>
	public static char GetFontChar(string fullName)
	{
		switch(fullName)
		{
		case "cash":
			return 'c';
		case "gold":
			return 'g';
		case "silver":
			return 'v';
		case "energypackS":
			return 'a';
		case "energypackB":
			return 'd';
		case "boxcopper":
			return 't';
		case "boxsilver":
			return 'y';
		case "boxgold":
			return 'e';
		case "grenade":
			return 'f';
		case "bloodbox":
			return 'h';
		case "ammobox":
			return 'i';
		case "inject":
			return 'j';
		case "bullet":
			return 'l';
		case "zongzi":
			return 'z';
		case "yuebing":
			return 'b';
		case "hongbao":
			return 'r';
		case "socks":
			return 'k';
		}
		return '0';
	}
	
	
	public static List<string> GetFestivalBoxName()
	{
		List<string> result = new List<string>();
		// Folder names without a mapping below are left out of the result.
		List<string> folders = NoticeDatas.GetFestivalPackageNames();
		foreach (string f in folders)
		{
			string name = string.Empty;
			switch(f)
			{
			case "zhongqiu":
				name = "yuebing";
				break;
			case "shengdan":
				name = "socks";
				break;
			case "chunjie":
				name = "hongbao";
				break;
			case "duanwu":
				name = "zongzi";
				break;
			}
			 
			if (!name.Equals(string.Empty))
			{
				result.Add(name);
			}
		}
		return result;
	}
	
	
	public static string GB2312ToUtf8(string gb2312String)
	{
        Encoding gb2312 = Encoding.GetEncoding("gb2312");
		Encoding utf8 = Encoding.UTF8;
        return EncodingConvert(gb2312String, gb2312, utf8);
    }
	
	public static string Utf8ToGB2312(string utf8String)
	{
		Encoding utf8 = Encoding.UTF8;
        Encoding gb2312 = Encoding.GetEncoding("gb2312");
		return EncodingConvert(utf8String, utf8, gb2312);
	}
	
	/// <summary>
	/// Encodes the string with fromEncoding, converts those bytes to toEncoding, and decodes the
	/// result with toEncoding.
	/// </summary>
	public static string EncodingConvert(string fromString, Encoding fromEncoding, Encoding toEncoding)
	{
		byte[] bytes = fromEncoding.GetBytes(fromString);
        byte[] convertedBytes = Encoding.Convert(fromEncoding, toEncoding, bytes);
        string result = toEncoding.GetString(convertedBytes);
		return result;
	}
}

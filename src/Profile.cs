using System.Linq;
using UnityEngine;

/// <summary>
/// The player's saved data. Numbers are kept in PlayerPrefs through CommonTools' checkers and strings
/// through its encoding; Load reads them all back.
/// </summary>
public class Profile
{
	public static int Cash;
	public static int Gold;
	public static int Silver;
	public static int Exp;
	public static int Energy;
	public static int EnergyMax;
	public static string Language = "English";
	public static string Gun1Name = string.Empty;
	public static string Gun2Name = string.Empty;
	public static string Item1Name = string.Empty;
	public static string Item2Name = string.Empty;
	public static string userID = string.Empty;
	public static bool notificationEnable = true;
	public static bool isRated;
	/// <summary>
	/// The day (Today) the day-once bundle was last bought.
	/// </summary>
	public static string dayOnceBoughtDay = string.Empty;
	/// <summary>
	/// Claim state per achievement row and type (0–10); 1 means claimed.
	/// </summary>
	public static int[,] achivRewardState = new int[ProfileAchiveRewardDatas.ROWS, 11];
	/// <summary>
	/// One counter per achievement type 0–9, kept by the game scene.
	/// </summary>
	public static int[] achivCounters = new int[10];

	public static void Load()
	{
		Cash = GetInt("cash", 2000);
		Gold = GetInt("gold", 30);
		Silver = GetInt("silver", 20);
		Exp = GetInt("exp", 0);
		Energy = GetInt("energy", 10);
		EnergyMax = GetInt("energyMax", 10);
		Language = GetString("language", "English");
		Gun1Name = GetString("gun1", "M10");
		Gun2Name = GetString("gun2", string.Empty);
		Item1Name = GetString("item1", string.Empty);
		Item2Name = GetString("item2", string.Empty);
		userID = GetString("userID", string.Empty);
		if (userID.Equals(string.Empty))
		{
			userID = "u" + Random.Range(0, 1000 * 1000 * 1000);
			SetString("userID", userID);
		}
		notificationEnable = GetInt("notification", 1) == 1;
		isRated = GetInt("rated", 0) == 1;
		dayOnceBoughtDay = GetString("dayOnceDay", string.Empty);
		string[] states = GetString("achivState", string.Empty).Split(',');
		for (int i = 0; i < states.Length && i < achivRewardState.Length; i++)
		{
			int.TryParse(states[i], out achivRewardState[i / 11, i % 11]);
		}
		string[] counters = GetString("achivCounters", string.Empty).Split(',');
		for (int i = 0; i < counters.Length && i < achivCounters.Length; i++)
		{
			int.TryParse(counters[i], out achivCounters[i]);
		}
		SaleControl.Load();
	}

	public static void UpdateCash(int delta)
	{
		Cash += delta;
		SetInt("cash", Cash);
	}

	/// <summary>
	/// Gems spent (a negative delta) are also recorded for the spending events.
	/// </summary>
	public static void UpdateGold(int delta)
	{
		Gold += delta;
		SetInt("gold", Gold);
		if (delta < 0)
		{
			MoneyRecords.INSTANCE.RecordGem(-delta);
		}
	}

	public static void UpdateSilver(int delta)
	{
		Silver += delta;
		SetInt("silver", Silver);
	}

	public static void UpdateEnergy()
	{
		SetInt("energy", Energy);
		SetInt("energyMax", EnergyMax);
	}

	public static void UpdateEqiupment()
	{
		SetString("gun1", Gun1Name);
		SetString("gun2", Gun2Name);
		SetString("item1", Item1Name);
		SetString("item2", Item2Name);
	}

	public static void UpdateItem(string name)
	{
		SetInt("item_" + name, ProfileItemConfigs.GetItemData(name).count);
	}

	public static void UpdateBase()
	{
		SetString("language", Language);
		SetInt("rated", isRated ? 1 : 0);
		SetInt("notification", notificationEnable ? 1 : 0);
	}

	public static void UpdateAchivStateAll()
	{
		SetString("achivState", string.Join(",", achivRewardState.Cast<int>()));
		SetString("achivCounters", string.Join(",", achivCounters));
	}

	public static void UpdateDayOnce()
	{
		SetString("dayOnceDay", dayOnceBoughtDay);
	}

	/// <summary>
	/// Today by the application clock (the server's, once its time is in).
	/// </summary>
	public static string Today()
	{
		return NoticeDatas.ApplicationNowTime.ToString("yyyy-MM-dd");
	}

	public static void SetSaleData()
	{
		SaleControl.Save();
	}

	/// <summary>
	/// Caches the last notice reply, so the notices can be shown when the server can't be reached.
	/// </summary>
	public static void SetNoticeData(string json)
	{
		SetString("noticeData", json);
	}

	public static void LoadNoticeData()
	{
		NoticeDatas.MapJson(GetString("noticeData", string.Empty));
	}

	public static int GetInt(string key, int defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return defaultValue;
		}
		return CommonTools.ReverseChecker(PlayerPrefs.GetInt(key));
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, CommonTools.GetChecker(value));
	}

	static string GetString(string key, string defaultValue)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return defaultValue;
		}
		return CommonTools.DecodeString(PlayerPrefs.GetString(key));
	}

	static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, CommonTools.EncodeString(value));
	}
}

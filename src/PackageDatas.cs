using System;
using System.Collections.Generic;

/// <summary>
/// The shipped bundle table; alllist[i].packageIndex is i.
/// </summary>
public class PackageDatas
{
    /// <summary>
    /// The day-once bundle (DayOnceSales).
    /// </summary>
    public const int DayOnceIndex = 14;

    public static List<PackageData> alllist = new List<PackageData>();

    /// <summary>
    /// Fills alllist once; later calls keep the list as it is.
    /// </summary>
    public static void LoadDatas()
    {
        if (alllist.Count > 0)
        {
            return;
        }
        // Slots 0, 3, 4 and 5 are the timed package sales (MenuPackageSales.packageIndex).
        Add("AK47礼包", "限时礼包，火力提升！", "gold,20;cash,2500;silver,15", 6);
        Add("新手礼包", "新手专享！", "cash,5000;grenade,3", 1);
        PackageData supply = Add("补给礼包", "可以多次购买！", "bloodbox,5;ammobox,5", 2);
        supply.multiBuy = true;
        Add("M4礼包", "限时礼包，火力提升！", "gold,50;cash,20000;silver,100", 12);
        Add("AUG礼包", "限时礼包，火力提升！", "gold,100;cash,80000", 30);
        Add("M249礼包", "限时礼包，火力提升！", "gold,800;cash,100000", 68);
        Add("能量礼包", "体力满满！", "energypackS,5;energypackB,2", 4);
        Add("宝箱礼包", "开宝箱赢大奖！", "boxcopper,3;boxsilver,2;boxgold,1", 10);
        Festival(Add("圣诞礼包", "圣诞节限定！", "socks,10;gold,50;cash,10000", 18), new DateTime(2026, 12, 1), 40);
        Festival(Add("春节礼包", "春节限定！", "hongbao,10;gold,30", 8), new DateTime(2027, 1, 30), 20);
        Festival(Add("中秋礼包", "中秋限定！", "yuebing,10;cash,8000", 8), new DateTime(2027, 9, 10), 10);
        Festival(Add("端午礼包", "端午限定！", "zongzi,10;silver,50", 8), new DateTime(2027, 6, 5), 10);
        Add("战斗礼包", "战斗必备！", "grenade,5;inject,5;bullet,5", 6);
        Add("土豪礼包", "超值大礼！", "gold,2000;cash,500000", 198);
        // DayOnceIndex: the day-once bundle.
        Add("每日特惠", "每天只能购买一次！", "gold,20;cash,2500", 1);
    }

    /// <summary>
    /// A festival bundle on sale for days from start.
    /// </summary>
    static void Festival(PackageData data, DateTime start, int days)
    {
        data.dependOnFestival = true;
        data.haveDuration = true;
        data.startDateValue = start;
        data.duration = days * 24 * 60 * 60;
    }

    static PackageData Add(string name, string descript, string rewardString, float price)
    {
        PackageData data = new PackageData();
        data.name = name;
        data.descript = descript;
        data.rewardString = rewardString;
        data.price = price;
        data.packageIndex = alllist.Count;
        alllist.Add(data);
        return data;
    }
}

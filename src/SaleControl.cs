using System;
using UnityEngine;

/// <summary>
/// The running time-limited sale (saleType 0 package, 1 gem; index is the pop-up slot; duration in
/// seconds from packageStartTime). An expired sale stays saved; IsRunning tells whether it has time left.
/// </summary>
public class SaleControl
{
    public int saleType;
    public int index;
    public float duration;

    public static SaleControl current;
    public static DateTime packageStartTime;

    const string KeyType = "SaleType";
    const string KeyIndex = "SaleIndex";
    const string KeyDuration = "SaleDuration";
    const string KeyStart = "SaleStartTime";

    /// <summary>
    /// Begins a sale now, saves it and queues its pop-up for Menu.Update.
    /// </summary>
    public static void StartSale(int saleType, int index, float duration)
    {
        current = new SaleControl();
        current.saleType = saleType;
        current.index = index;
        current.duration = duration;
        packageStartTime = NoticeDatas.ApplicationNowTime;
        Profile.SetSaleData();
        if (saleType == 1)
        {
            MenuGemSales.showGem = true;
        }
        else
        {
            MenuPackageSales.showPack = true;
        }
    }

    /// <summary>
    /// A sale has time left, measured as the sale pop-ups measure it.
    /// </summary>
    public static bool IsRunning()
    {
        return current != null && (NoticeDatas.ApplicationNowTime - packageStartTime).TotalSeconds < current.duration;
    }

    public static void Save()
    {
        if (current == null)
        {
            PlayerPrefs.DeleteKey(KeyType);
            return;
        }
        PlayerPrefs.SetInt(KeyType, current.saleType);
        PlayerPrefs.SetInt(KeyIndex, current.index);
        PlayerPrefs.SetFloat(KeyDuration, current.duration);
        PlayerPrefs.SetString(KeyStart, packageStartTime.Ticks.ToString());
    }

    public static void Load()
    {
        if (!PlayerPrefs.HasKey(KeyType))
        {
            current = null;
            return;
        }
        current = new SaleControl();
        current.saleType = PlayerPrefs.GetInt(KeyType);
        current.index = PlayerPrefs.GetInt(KeyIndex);
        current.duration = PlayerPrefs.GetFloat(KeyDuration);
        long ticks;
        if (long.TryParse(PlayerPrefs.GetString(KeyStart), out ticks))
        {
            packageStartTime = new DateTime(ticks);
        }
    }
}

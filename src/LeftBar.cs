using UnityEngine;

/// <summary>
/// Side bar of the mission screen: the day-once and bundle buttons, and the running sale's button.
/// </summary>
public class LeftBar : MonoBehaviour
{
    public GameObject saleButton;
    public GameObject dayOnceButton;
    public DayOnceSales dayOnceSales;
    public NormalPackSales normalPackSales;

    /// <summary>
    /// The sale button shows only while a sale has time left; the day-once button only until
    /// that day's bundle is bought.
    /// </summary>
    public void Refresh()
    {
        saleButton.SetActive(SaleControl.IsRunning());
        dayOnceButton.SetActive(!Profile.dayOnceBoughtDay.Equals(Profile.Today()));
    }

    /// <summary>
    /// Catches sales started, bought, loaded or ended, and a new day, while nobody called Refresh.
    /// </summary>
    void Update()
    {
        Refresh();
    }

    public void DayOnceClick()
    {
        dayOnceSales.Show();
    }

    public void PackClick(int packageIndex)
    {
        PackageData data = PackageDatas.alllist[packageIndex];
        // A festival bundle whose window has ended would close before it opened.
        if (data.haveDuration && (NoticeDatas.ApplicationNowTime - data.startDateValue).TotalSeconds >= data.duration)
        {
            return;
        }
        normalPackSales.currentData = data;
        normalPackSales.Show();
    }

    public void SaleClick()
    {
        if (!SaleControl.IsRunning())
        {
            return;
        }
        if (SaleControl.current.saleType == 1)
        {
            Menu.INSTANCE.mGemSales.Show(SaleControl.current.index);
        }
        else
        {
            Menu.INSTANCE.mPackageSales.Show(SaleControl.current.index);
        }
    }
}

using UnityEngine;

/// <summary>
/// Side bar of the mission screen: the day-once and bundle buttons, and the running sale's button.
/// </summary>
public class LeftBar : MonoBehaviour
{
    public GameObject saleButton;
    public DayOnceSales dayOnceSales;
    public NormalPackSales normalPackSales;

    /// <summary>
    /// The sale button shows only while a sale is running.
    /// </summary>
    public void Refresh()
    {
        saleButton.SetActive(SaleControl.current != null);
    }

    /// <summary>
    /// Catches sales started, bought or loaded while nobody called Refresh.
    /// </summary>
    void Update()
    {
        if (saleButton.activeSelf != (SaleControl.current != null))
        {
            Refresh();
        }
    }

    public void DayOnceClick()
    {
        dayOnceSales.Show();
    }

    public void PackClick(int packageIndex)
    {
        normalPackSales.currentData = PackageDatas.alllist[packageIndex];
        normalPackSales.Show();
    }

    public void SaleClick()
    {
        if (SaleControl.current == null)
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

/// <summary>
/// One gem offer: amount gems for price yuan; index is its position in CurrencyDatas.gemList.
/// </summary>
public class CurrencyData
{
    public int amount;
    public float price;
    public int index;
}

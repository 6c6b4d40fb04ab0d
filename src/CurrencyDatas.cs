/*
 * Builds the fixed gem price list once, when the class is first used. Each offer pairs the amount
 * and price at the same position in two arrays.
 */
using System.Collections.Generic;

/// <summary>
/// The shipped gem offers, gemList[i].index == i.
/// </summary>
public class CurrencyDatas
{
    public static List<CurrencyData> gemList = Build();

    static List<CurrencyData> Build()
    {
        int[] amounts = new int[] { 60, 130, 330, 700, 1500, 3300, 7000 };
        float[] prices = new float[] { 6, 12, 30, 60, 128, 258, 518 };
        List<CurrencyData> list = new List<CurrencyData>();
        // Both arrays have seven entries. For example, i = 2 gives 330 gems for 30 with index 2.
        for (int i = 0; i < amounts.Length; i++)
        {
            CurrencyData data = new CurrencyData();
            data.amount = amounts[i];
            data.price = prices[i];
            data.index = i;
            list.Add(data);
        }
        return list;
    }
}

using System.Collections.Generic;
using LitJson;

/// <summary>
/// The server's shop discounts: item name → discount (0.25 makes the price cost / 1.25).
/// </summary>
public class DiscountData
{
    public Dictionary<string, double> props = new Dictionary<string, double>();

    /// <summary>
    /// Never null: an empty DiscountData on empty text.
    /// </summary>
    public static DiscountData MapJson(string json)
    {
        DiscountData data = JsonMapper.ToObject<DiscountData>(json);
        if (data == null)
            data = new DiscountData();
        if (data.props == null)
            data.props = new Dictionary<string, double>();
        return data;
    }

    /// <summary>
    /// 0 when the item has no discount.
    /// </summary>
    public float GetPropsDiscount(string itemName)
    {
        double discount;
        props.TryGetValue(itemName, out discount);
        return (float)discount;
    }
}

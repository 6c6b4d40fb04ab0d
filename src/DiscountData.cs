using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The server's shop discounts: item name → discount (0.25 makes the price cost / 1.25).
/// </summary>
public class DiscountData
{
    public Dictionary<string, double> props = new Dictionary<string, double>();

    /// <summary>
    /// Never null: an empty DiscountData on empty or bad text.
    /// </summary>
    public static DiscountData MapJson(string json)
    {
        DiscountData data = null;
        try
        {
            data = JsonMapper.ToObject<DiscountData>(json);
        }
        catch (Exception e)
        {
            Debug.Log("DiscountData: " + e.Message);
        }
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

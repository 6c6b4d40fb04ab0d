using System;

/// <summary>
/// One bundle for sale; rewardString is "name,count;name,count" with names CommonTools.GetFontChar knows.
/// </summary>
public class PackageData
{
    public string name = string.Empty;
    public string descript = string.Empty;
    public string rewardString = string.Empty;
    public float price;
    public int packageIndex;
    /// <summary>
    /// Festival bundles show a countdown when haveDuration is set: duration seconds from startDateValue.
    /// </summary>
    public bool dependOnFestival;
    public bool haveDuration;
    public bool multiBuy;
    public DateTime startDateValue;
    public float duration;
}

using LitJson;
using UnityEngine;

/// <summary>
/// Customer-service contact lines from the server's help_str, cached in PlayerPrefs.
/// </summary>
public class ContactData
{
    private const string Key = "contactData";
    public string QQ = string.Empty;
    public string Tel = string.Empty;
    public string Mail = string.Empty;
    public string QQs = string.Empty;
    public string WeiXinPublic = string.Empty;

    /// <summary>
    /// The cached contact data into NoticeDatas.contactData; empty lines when nothing is cached.
    /// </summary>
    public static void LoadContactData()
    {
        ContactData data = JsonMapper.ToObject<ContactData>(PlayerPrefs.GetString(Key, string.Empty));
        NoticeDatas.contactData = data != null ? data : new ContactData();
    }

    public static void SaveContactData()
    {
        PlayerPrefs.SetString(Key, JsonMapper.ToJson(NoticeDatas.contactData));
        PlayerPrefs.Save();
    }
}

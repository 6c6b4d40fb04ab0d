/// <summary>
/// Target count and up to three rewards of one achievement; unused rewards are empty strings.
/// </summary>
public class ProfileAchiveRewardData
{
    public int count;
    public string rwd1Type = string.Empty;
    public string rwd1Info = string.Empty;
    public string rwd2Type = string.Empty;
    public string rwd2Info = string.Empty;
    public string rwd3Type = string.Empty;
    public string rwd3Info = string.Empty;

    /// <summary>
    /// "type,info;type,info" of the non-empty rewards, the string MessageBox tag 100 grants.
    /// </summary>
    public override string ToString()
    {
        string result = string.Empty;
        result = Append(result, rwd1Type, rwd1Info);
        result = Append(result, rwd2Type, rwd2Info);
        result = Append(result, rwd3Type, rwd3Info);
        return result;
    }

    static string Append(string result, string type, string info)
    {
        if (string.IsNullOrEmpty(type))
        {
            return result;
        }
        if (result.Length > 0)
        {
            result += ";";
        }
        return result + type + "," + info;
    }
}

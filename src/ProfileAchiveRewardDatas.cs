/// <summary>
/// The shipped achievement table: ROWS rows of 11 achievements (types 0–9 count Profile.achivCounters,
/// type 10 is "every other one of the row").
/// </summary>
public class ProfileAchiveRewardDatas
{
    /// <summary>
    /// Number of reward tiers; row 0 and row 1 list the same 11 types in the same order, and row 1
    /// has the larger targets (type 0 needs 100 in row 0 and 1000 in row 1).
    /// </summary>
    public const int ROWS = 2;

    // Per row and type: target count, then up to three "name,count" rewards ("" for none).
    static readonly string[,][] table = new string[ROWS, 11][]
    {
        {
            new string[] { "100", "cash,2000", "", "" },
            new string[] { "50", "cash,3000", "silver,10", "" },
            new string[] { "20", "silver,20", "grenade,2", "" },
            new string[] { "10", "gold,5", "", "" },
            new string[] { "5", "gold,10", "bloodbox,2", "" },
            new string[] { "10", "cash,5000", "bullet,2", "" },
            new string[] { "5", "silver,30", "", "" },
            new string[] { "10", "cash,4000", "inject,2", "" },
            new string[] { "20", "gold,5", "ammobox,2", "" },
            new string[] { "30", "energypackS,2", "", "" },
            new string[] { "10", "gold,50", "cash,20000", "boxsilver,1" },
        },
        {
            new string[] { "1000", "cash,20000", "", "" },
            new string[] { "500", "cash,30000", "silver,50", "" },
            new string[] { "200", "silver,100", "grenade,5", "" },
            new string[] { "100", "gold,20", "", "" },
            new string[] { "50", "gold,30", "bloodbox,5", "" },
            new string[] { "50", "cash,50000", "bullet,5", "" },
            new string[] { "30", "silver,150", "", "" },
            new string[] { "50", "cash,40000", "inject,5", "" },
            new string[] { "200", "gold,20", "ammobox,5", "" },
            new string[] { "300", "energypackB,2", "", "" },
            new string[] { "10", "gold,200", "cash,100000", "boxgold,1" },
        },
    };

    /// <summary>
    /// Builds a new ProfileAchiveRewardData on each call from table[row, type]; a row outside
    /// 0..ROWS-1 or a type outside 0..10 throws IndexOutOfRangeException. Example: (0, 1) gives
    /// count 50, rwd1 cash/3000, rwd2 silver/10 and an empty rwd3, so its ToString is
    /// "cash,3000;silver,10".
    /// </summary>
    public static ProfileAchiveRewardData GetRewardData(int row, int type)
    {
        string[] entry = table[row, type];
        ProfileAchiveRewardData data = new ProfileAchiveRewardData();
        // The first cell is the target count; int.Parse throws if that text is not a whole number.
        data.count = int.Parse(entry[0]);
        Split(entry[1], out data.rwd1Type, out data.rwd1Info);
        Split(entry[2], out data.rwd2Type, out data.rwd2Info);
        Split(entry[3], out data.rwd3Type, out data.rwd3Info);
        return data;
    }

    /// <summary>
    /// Cuts "name,count" at the commas into type and info. An empty cell leaves both empty, so
    /// ProfileAchiveRewardData.ToString skips that reward. Text without a comma throws on parts[1],
    /// and anything after a second comma is dropped.
    /// </summary>
    static void Split(string reward, out string type, out string info)
    {
        // Both out values must be set before any return, and the empty defaults match the class's
        // field defaults for an unused reward.
        type = string.Empty;
        info = string.Empty;
        if (reward.Length == 0)
        {
            return;
        }
        string[] parts = reward.Split(',');
        type = parts[0];
        info = parts[1];
    }
}

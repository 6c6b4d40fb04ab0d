/// <summary>
/// The player's progress in one recharge or spending event: its window (Unix ms strings) and, per
/// step, 1 once the reward is claimed.
/// </summary>
public class NoticeProgressData
{
    public int noticeID;
    public string startTime;
    public string endTime;
    public int[] recieved = new int[0];
}

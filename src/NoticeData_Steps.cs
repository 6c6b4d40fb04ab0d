/// <summary>
/// The steps of a recharge or spending event and its time window (Unix ms strings).
/// </summary>
public class NoticeData_Steps
{
    public string startTime;
    public string endTime;
    public NoticeData_Step[] value = new NoticeData_Step[0];
}

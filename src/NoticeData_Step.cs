/// <summary>
/// One step of a recharge or spending event: the amount to reach and its reward ("name,count;...").
/// </summary>
public class NoticeData_Step
{
    public string Amount;
    public string Reward;
}

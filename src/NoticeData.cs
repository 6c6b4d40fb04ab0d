/// <summary>
/// One notice of the server's list; type is a NoticeType number.
/// </summary>
public class NoticeData
{
    public int id;
    public int type;
    public string noticeTitle = string.Empty;
    public string noticeContent = string.Empty;
    public string noticeImage = string.Empty;

    public NoticeType GetNoticeType()
    {
        return (NoticeType)type;
    }
}

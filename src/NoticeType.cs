/// <summary>
/// Notice kinds; NoticeData.type holds the number.
/// </summary>
public enum NoticeType
{
    NULL = 0,
    BASE = 1,
    FESTIVAL = 2,
    RECHARGE = 3,
    CONSUME = 4,
    COMPLAIN = 5,
    COWARD_TALK = 6,
    GAME_STATUS = 7,
    HELP = 8
}

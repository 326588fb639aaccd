/// <summary>
/// Source of a pushed message; the number is its priority and the Type sent with the host.
/// </summary>
public enum PushMessageType
{
    None = 0,
    Call = 1,
    Sms = 2,
    Phone = 3,
    App = 4,
    QQ = 5,
    WX = 6,
    News = 7,
    Player = 8
}

/// <summary>
/// Envelope exchanged as JSON with the Android side. MsgId selects the MessageFactory handler,
/// MsgBack asks for a reply, and MsgBody carries a payload that was itself serialized to JSON.
/// </summary>
public class AndroidMessage
{
    private short mMsgId;
    private bool mMsgBack;
    private string mMsgBody;

    public short MsgId
    {
        get { return mMsgId; }
        set { mMsgId = value; }
    }

    public bool MsgBack
    {
        get { return mMsgBack; }
        set { mMsgBack = value; }
    }

    public string MsgBody
    {
        get { return mMsgBody; }
        set { mMsgBody = value; }
    }
}

/// <summary>
/// Push-notification payload. It defaults to PushMessageType.Phone and empty strings, so unset
/// fields serialize as "" rather than null.
/// </summary>
public class MessageInfo
{
    private PushMessageType _type = PushMessageType.Phone;
    private string _title = string.Empty;
    private string _content = string.Empty;
    private string _target = string.Empty;


    public PushMessageType Type
    {
        get { return _type; }
        set { _type = value; }
    }

    public string Title
    {
        get { return _title; }
        set { _title = value; }
    }

    public string Content
    {
        get { return _content; }
        set { _content = value; }
    }

    public string Target
    {
        get { return _target; }
        set { _target = value; }
    }
}

public class TalkResult
{
    public string domain;//领域 天气 音乐播放 时间等
    public string intent;//意图 查询天气 播放音乐 斩杀时间等
    public string status;
    public string resultInfo;
}

public class TalkOpenResult : TalkResult
{
    public string appname;//软件名称
}

public class TalkCallResult : TalkResult
{
    public string name;
    public string number;
}

public class TalkSetResult : TalkResult
{
    public string settingtype;
}

public class TalkCommonResult : TalkResult
{
    public string item;
    /// <summary>
    /// 1 means open, 0 close and -1 unknown.
    /// </summary>
    public int option;//1打开，0关闭，-1未知
}

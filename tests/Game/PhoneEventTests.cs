using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The phone's own events sent from Host: screen on (9001), charging (9011-9015), volume keys
/// (9021/9023), memory tips and clean (9031-9033, 2004), and the action priority they share.
/// Progress is read from the achievement rows 401-404 (Unlock_Screen, Manual_Volume and
/// Cancel_Charging count, Cancel_Charging seconds); the bubbles are the popup_describe rows
/// 401-432 of the deblocking, charge, volume and memfree rows' behaviours.
/// </summary>
public class PhoneEventTests : IDisposable
{
    private bool ready;
    private bool canAI;

    [Fact]
    public void ScreenOnCountsAndPlaysTheRowOfTheHourThenFreesTheAction()
    {
        Ready();
        int before = Progress(401);

        List<JObject> sent = TestGame.Run(TestGame.Message(9001, "", false), "wait 0.1");

        Assert.Equal(before + 1, Progress(401, sent));
        int hour = DateTime.Now.Hour;
        bool day = hour >= 6 && hour < 18;
        Assert.Equal(day ? "白天好，你回来啦!" : "这么晚了，还不睡吗?", Bubble());
        Assert.Equal(day ? "wave" : "talk", PlayerDict.player.avatar.GetCurrentStateName());
        // While it plays a lower-priority action (touch) is refused; once it ends, one may start.
        Assert.False(PlayerManager.SetState(2));
        TestGame.Run("wait 2.5");
        Assert.True(PlayerManager.SetState(2));
        PlayerManager.RestActionState();
    }

    [Fact]
    public void ScreenOnOnlyCountsWhileThePetWalks()
    {
        Ready();
        int before = Progress(401);
        Player player = PlayerDict.player;
        player.Move(player.transform.position.x + 50f, player.transform.position.z);
        try
        {
            List<JObject> sent = TestGame.Run(TestGame.Message(9001, "", false), "wait 0.1");

            Assert.Equal(before + 1, Progress(401, sent));
            Assert.Equal("", Bubble());
        }
        finally
        {
            player.Stand();
        }
    }

    [Fact]
    public void TheDeblockingRowOfAnHourMayWrapPastMidnight()
    {
        MethodInfo byHour = typeof(HomePageDisplayManager).GetMethod("GetUnlockDataByHour", BindingFlags.NonPublic | BindingFlags.Instance);
        Func<int, int> row = hour => ((deblockingData)byHour.Invoke(BaseManager<HomePageDisplayManager>.Instance(), new object[] { hour })).id;

        // Row 1 is "6,18", row 2 "18,6": the start hour is in, the end hour out.
        Assert.Equal(1, row(6));
        Assert.Equal(1, row(17));
        Assert.Equal(2, row(18));
        Assert.Equal(2, row(23));
        Assert.Equal(2, row(0));
        Assert.Equal(2, row(5));
    }

    [Fact]
    public void ChargeEventsPlayTheirRowsAndChargingStartCounts()
    {
        Ready();
        int before = Progress(403);
        string[] bubbles = { "开始充电啦，好舒服~", "电充满啦!", "电量只剩20%了", "电量只剩10%了，快充电吧", "电量只剩5%，要没电啦!" };

        for (int i = 0; i < 5; i++)
        {
            List<JObject> sent = TestGame.Run(TestGame.Message(9011 + i, "", false), "wait 0.1");
            Assert.Equal(bubbles[i], Bubble());
            if (i == 0)
                Assert.Equal(before + 1, Progress(403, sent));
            TestGame.Run("wait 2.5");
        }
        TestGame.Run(CancelCharging);
    }

    [Fact]
    public void ChargingTimeRunsFromTheFirstStartTillCancelCharging()
    {
        Ready();
        TestGame.Run(CancelCharging);
        int before = Progress(404);

        // A second start while charging keeps the first start time; one second is taken off.
        TestGame.Run(TestGame.Message(9011, "", false), "wait 5", TestGame.Message(9011, "", false), "wait 5");
        List<JObject> sent = TestGame.Run(CancelCharging);
        Assert.Equal(before + 9, Progress(404, sent));

        // Cancelling again, with no charging started, credits nothing.
        Assert.Empty(TestGame.Run(CancelCharging).FindAll(m => IsProgress(m, 404)));
    }

    [Fact]
    public void VolumeKeysCountAndPlayTheirTiersThenTheExtremeWithItsCoolDown()
    {
        Ready();
        // The down key, then a pause longer than the extreme window (10 s): the up key starts at
        // its first tier.
        TestGame.Run(TestGame.Message(9023, "", false), "wait 11");
        int before = Progress(402);

        string[] bubbles = { "声音大一点了", "再大一点也行", "好响呀", "耳朵要受不了啦!" };
        for (int i = 0; i < 4; i++)
        {
            List<JObject> sent = TestGame.Run(TestGame.Message(9021, "", false), "wait 0.1");
            Assert.Equal(bubbles[i], Bubble());
            Assert.Equal(before + i + 1, Progress(402, sent));
            // A press while the behaviour plays is neither played nor counted.
            Assert.Empty(TestGame.Run(TestGame.Message(9021, "", false)).FindAll(m => IsProgress(m, 402)));
            TestGame.Run("wait 2.5");
        }

        // Past the third tier the extreme window is open: in its 5 s cool-down a press (of either
        // key) only counts; after it the extreme behaviour plays again.
        List<JObject> cooling = TestGame.Run(TestGame.Message(9023, "", false), "wait 0.1");
        Assert.Equal(before + 5, Progress(402, cooling));
        Assert.Equal("", Bubble());
        TestGame.Run("wait 2.5");
        TestGame.Run(TestGame.Message(9023, "", false), "wait 0.1");
        Assert.Equal("太安静了吧!", Bubble());
        TestGame.Run("wait 2.5");
    }

    [Fact]
    public void MemoryTipsShowTheirImageForTenSeconds()
    {
        Ready();
        for (int i = 0; i < 3; i++)
        {
            TestGame.Run(TestGame.Message(9031 + i, "", false));
            Assert.Contains("MainPanel/ImagePanel/Image01/Image [Clear_0" + (i + 1) + "]", Session.Show());
        }
        TestGame.Run("wait 9.5");
        Assert.Contains("ImagePanel/Image01/", Session.Show());
        TestGame.Run("wait 1");
        Assert.DoesNotContain("ImagePanel/Image01/", Session.Show());
    }

    [Fact]
    public void TheCleanButtonSends2004AndTheBubbleTellsHowMuchWasCleaned()
    {
        Ready();
        // 2007 may complete a memory achievement, whose behaviour (priority 6) would take over the
        // clean's: it is sent first and has ended when the clean starts.
        TestGame.Run(TestGame.Message(9032, "", false), "{\"MsgId\":2007,\"MsgBody\":\"{\\\"cleanedMB\\\":120}\"}", "wait 3");

        List<JObject> sent = TestGame.Run("click ImagePanel/Image01", "wait 0.1");

        Assert.Single(sent.WithId(2004));
        Assert.DoesNotContain("ImagePanel/Image01/", Session.Show());
        Assert.Equal("我来清理内存!", Bubble());
        TestGame.Run("wait 2");
        Assert.Equal("清理好啦!", Bubble());
        TestGame.Run("wait 2");
        Assert.Equal("嘻嘻，我清理了内存120M!", Bubble());
    }

    [Fact]
    public void AHigherPriorityActionRefusesALowerOneWhileItRuns()
    {
        Ready();
        // The intro cartoon's function (priority 9) holds the pet: the phone's events (4) are
        // refused, the clean button too.
        Assert.True(PlayerManager.SetState(9));
        TestGame.Run(TestGame.Message(9012, "", false), TestGame.Message(9001, "", false), TestGame.Message(9021, "", false), TestGame.Message(9031, "", false), "wait 0.1");
        List<JObject> sent = TestGame.Run("click ImagePanel/Image01", "wait 0.1");
        Assert.Equal("", Bubble());
        Assert.Empty(sent.WithId(2004));

        // Once it is over, they play; an equal priority (Cover) takes over at once.
        PlayerManager.RestActionState();
        TestGame.Run(TestGame.Message(9012, "", false), "wait 0.1");
        Assert.Equal("电充满啦!", Bubble());
        TestGame.Run(TestGame.Message(9013, "", false), "wait 0.1");
        Assert.Equal("电量只剩20%了", Bubble());
        TestGame.Run("wait 2.5", "wait 10");
    }

    private const string CancelCharging = "{\"MsgId\":1402,\"MsgBody\":\"{\\\"dailyType\\\":20}\"}";

    /// <summary>
    /// The pet idle in its own mode with the managers' timers running (a new role's start with
    /// its intro, which Android asks for with 1300), the game's screen shown (9043), progress pushed
    /// (1010 asked once), what ran before ended, and the idle AI, which starts at random times,
    /// held off till Dispose.
    /// </summary>
    private void Ready()
    {
        Session s = TestGame.Session;
        if (MapInfo.accompanyType != ACCOMPANY_TYPE.Normal)
            TestGame.Run("key Escape", "wait 4");
        TestGame.PlayIntro();
        ready = true;
        canAI = CharacterConfig.CanAI;
        CharacterConfig.CanAI = false;
        TestGame.Run(TestGame.Message(9043, "", false), TestGame.Message(1010, "", false), "wait 5");
        PlayerManager.RestActionState();
        Assert.Equal(ACCOMPANY_TYPE.Normal, MapInfo.accompanyType);
    }

    public void Dispose()
    {
        if (ready)
            CharacterConfig.CanAI = canAI;
    }

    private static bool IsProgress(JObject message, int achievement)
    {
        return (int)message["MsgId"] == 1400 && (int)TestGame.Body(message)["mDataId"] == achievement;
    }

    /// <summary>The last progress of that achievement pushed (1400) among the messages.</summary>
    private static int Progress(int achievement, List<JObject> messages)
    {
        JObject last = messages.FindLast(m => IsProgress(m, achievement));
        Assert.NotNull(last);
        return (int)TestGame.Body(last)["mCurrentValue"];
    }

    /// <summary>The achievement's progress as saved with the role.</summary>
    private static int Progress(int achievement)
    {
        foreach (AchievementSaveData saved in JsonUtils.DeserializeObject<List<AchievementSaveData>>(PlayerDict.player.Param.AchieveData))
        {
            saved.Parse();
            if (saved.GetId() == achievement)
                return saved.GetCurrentValue();
        }
        throw new InvalidOperationException("no achievement " + achievement);
    }

    /// <summary>The speech bubble's text, split on screen between its Title and content.</summary>
    private static string Bubble()
    {
        string text = "";
        foreach (string line in Session.Show().Split('\n'))
        {
            if (line.Contains("PromptPopPanel/") && (line.Contains("/InfoPanel/Title \"") || line.Contains("/InfoPanel/content \"")))
                text += line.Substring(line.IndexOf('"') + 1).TrimEnd('\r').TrimEnd('"');
        }
        return text;
    }
}

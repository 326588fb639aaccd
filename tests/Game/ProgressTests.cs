using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// Daily tasks, achievements and the guide (1007, 1010, 1050), the events that count toward them
/// (1402, 2007), and their progress saved with the role, through the booted game.
/// </summary>
public class ProgressTests
{
    [Fact]
    public void Query1050AnswersTheGuideTasksOpenAtTheRoleLevelAndFinishingThemBringsTheDailyCard()
    {
        Ready();
        // A role that has not done the guide yet: no guide progress saved, the guide card shown.
        PlayerDict.player.Param.GuideData = string.Empty;
        BaseManager<GuideManager>.Instance().ReadLocalData();
        BaseManager<LevelOpenManger>.Instance().AddLeftCard(OpenPanel.Guide);
        int level = PlayerDict.player.Property.Level;

        JArray open = Ask(1050);

        List<accompany_guideData> rows = ExcelData.Instance.Getaccompany_guideDic().Values.ToList();
        Assert.Equal(rows.Where(r => r.open_level <= level).Select(r => r.id).OrderBy(id => id),
            open.Select(t => (int)t["Id"]).OrderBy(id => id));

        int vigor = PlayerDict.player.Property.AccompanyVigor;
        int reward = BaseManager<GuideManager>.Instance().CurrentData.Values.Sum(t => VigorOf(t.RewardDatas));
        List<JObject> sent = DoGuide();

        // Each task, the hidden one too, is pushed done with its finish event and its reward.
        foreach (accompany_guideData row in rows)
        {
            Assert.Contains(sent, m => IsProgress(m, DataType.Guide, row.id, row.task_require_value, true));
            Assert.Contains(sent, m => IsFinish(m, "accompany_guidance_task_finish", "id", row.id));
        }
        Assert.Equal(vigor + reward, PlayerDict.player.Property.AccompanyVigor);
        Assert.True(BaseManager<GuideManager>.Instance().Finish());
        int[] cards = TestGame.Body(sent.WithId(1403).Last())["mList"].ToObject<int[]>();
        Assert.Contains(OpenPanel.Daily.GetHashCode(), cards);
        Assert.DoesNotContain(OpenPanel.Guide.GetHashCode(), cards);
        Assert.All(cards, c => Assert.True(Enum.IsDefined(typeof(OpenPanel), c)));
        TestGame.Run("wait 3");
    }

    [Fact]
    public void Query1007AnswersSixDailyTasksThatAdvanceAndPayOnceTheGuideIsDone()
    {
        Ready();
        // A new role's first minute check takes today as a new day and resets the dailies; let it
        // pass first.
        if (PlayerDict.player.Param.DayOfYear != DateTime.Now.DayOfYear)
            TestGame.Run("wait 61");
        DoGuide();

        JArray tasks = Ask(1007);

        Assert.Equal(6, tasks.Count);
        Assert.Equal(6, tasks.Select(t => ExcelData.Instance.GeteverydayData((int)t["Id"]).task_type).Distinct().Count());
        // Row 104: two notices received (Message_Receive), a vigor reward.
        JToken task = Assert.Single(tasks, t => (int)t["Id"] == 104);
        int vigor = PlayerDict.player.Property.AccompanyVigor;
        List<JObject> sent = null;
        for (int value = (int)task["CurrentValue"] + 1; value <= (int)task["TargetValue"]; value++)
        {
            sent = TestGame.Run(Event(DailyType.Message_Receive));
            Assert.Contains(sent, m => IsProgress(m, DataType.Daily, 104, value, value == (int)task["TargetValue"]));
        }
        Assert.Contains(sent, m => IsFinish(m, "daily_task_finish", "task_id", 104));
        Assert.Equal(vigor + VigorOf(task["RewardDatas"].ToObject<RewardData[]>()), PlayerDict.player.Property.AccompanyVigor);
        TestGame.Run("wait 3");
    }

    [Fact]
    public void Query1010AnswersTheLowestOpenTierOfEachKindByProgress()
    {
        Ready();

        JArray list = Ask(1010);

        // One tier a kind: the lowest one that its progress has not reached, or the top one.
        foreach (IGrouping<int, achievementData> kind in Ours().GroupBy(r => r.type * 10 + r.value_type))
        {
            JToken tier = Assert.Single(list, a => kind.Any(r => r.id == (int)a["Id"]));
            Assert.Equal(Expected(kind.Key, (int)tier["CurrentValue"]), (int)tier["Id"]);
        }
        double[] progress = list.Select(a => (double)a["CurrentValue"] / (double)a["TargetValue"]).ToArray();
        Assert.Equal(progress.OrderByDescending(p => p), progress);
    }

    [Fact]
    public void Event1402CountsTheEventTowardItsAchievements()
    {
        Ready();
        JToken forum = Open(Ask(1010), DailyType.Forum, DailyValueType.Count);

        List<JObject> sent = TestGame.Run(Event(DailyType.Forum));

        AssertCounted(sent, forum, 1);
    }

    [Fact]
    public void Event1402CancelChargingEndsTheChargingCount()
    {
        Ready();
        TestGame.Run(Event(DailyType.Cancel_Charging));
        JToken charging = Open(Ask(1010), DailyType.Cancel_Charging, DailyValueType.Vaule);
        TestGame.Run(TestGame.Message(9011, string.Empty), "wait 5.5");

        List<JObject> ended = TestGame.Run(Event(DailyType.Cancel_Charging));
        List<JObject> again = TestGame.Run(Event(DailyType.Cancel_Charging));

        // 5.5 s of charging counts as 4 (a second is taken off); once ended, nothing more counts.
        AssertCounted(ended, charging, 4);
        Assert.DoesNotContain(again, m => (int)m["MsgId"] == 1400 || (int)m["MsgId"] == 2001);
    }

    [Fact]
    public void GCEnd2007CountsTheCleanedMegabytesTowardTheMemoryAchievements()
    {
        Ready();
        // No voice clean-up asked for: this clean is a manual one.
        BaseManager<AchievementManager>.Instance().VoiceMemoryClean = false;
        JArray list = Ask(1010);
        JToken megabytes = Open(list, DailyType.Manual_ClearUpMemory, DailyValueType.Vaule);
        JToken cleans = Open(list, DailyType.Manual_ClearUpMemory, DailyValueType.Count);

        List<JObject> sent = TestGame.Run(TestGame.Message(2007, "{\"cleanedMB\":10}"));

        AssertCounted(sent, megabytes, 10);
        AssertCounted(sent, cleans, 1);
    }

    [Fact]
    public void ATierCompletesAtItsRequirementPaysItsRewardOnceAndMakesWayForTheNext()
    {
        Ready();
        JToken tier = Open(Ask(1010), DailyType.Change_NickName, DailyValueType.Count);
        int id = (int)tier["Id"];
        int target = (int)tier["TargetValue"];
        for (int value = (int)tier["CurrentValue"] + 1; value < target; value++)
        {
            List<JObject> step = TestGame.Run(Event(DailyType.Change_NickName));
            Assert.Contains(step, m => IsProgress(m, DataType.Achievement, id, value, false));
            Assert.DoesNotContain(step, m => IsFinish(m, "achievement_finish", "achievement_id", id));
        }
        int vigor = PlayerDict.player.Property.AccompanyVigor;
        int reward = VigorOf(tier["RewardDatas"].ToObject<RewardData[]>());

        List<JObject> done = TestGame.Run(Event(DailyType.Change_NickName));
        List<JObject> more = TestGame.Run(Event(DailyType.Change_NickName));

        Assert.Contains(done, m => IsFinish(m, "achievement_finish", "achievement_id", id));
        JToken swap = TestGame.Body(Assert.Single(done.WithId(1405), m => (int)TestGame.Body(m)["RemoveDataId"] == id));
        Assert.Equal(Expected(KindOf(id), target), (int)swap["AddData"]["Id"]);
        Assert.DoesNotContain(more, m => IsFinish(m, "achievement_finish", "achievement_id", id));
        Assert.Equal(vigor + reward, PlayerDict.player.Property.AccompanyVigor);
        Assert.True(Shown("MainPanel/BottomLeft/Info \"" + (string)tier["name"] + "完成!\""));
    }

    /// <summary>
    /// Each completed tier counts toward Achievement_Finish by a nested refresh, which used to
    /// clear the outer refresh's completed tiers and shift the list it walked.
    /// </summary>
    [Fact]
    public void OneCleanPastTwoTiersTakesBothOffTheList()
    {
        Ready();
        JToken first = Open(Ask(1010), DailyType.Voice_ClearUpMemory, DailyValueType.Vaule);
        int kind = KindOf((int)first["Id"]);
        achievementData second = Ours().Where(r => r.type * 10 + r.value_type == kind && r.requirement_value > (int)first["TargetValue"])
            .OrderBy(r => r.requirement_value).First();
        // The voice assistant heard a clean-up intent, so the next clean counts as a voice one.
        BaseManager<AchievementManager>.Instance().RefreshCurrentDataFromIntent("clear", string.Empty);
        int cleaned = second.requirement_value - (int)first["CurrentValue"];

        List<JObject> sent = TestGame.Run(TestGame.Message(2007, "{\"cleanedMB\":" + cleaned + "}"));
        JArray list = Ask(1010);

        int[] removed = sent.WithId(1405).Select(m => (int)TestGame.Body(m)["RemoveDataId"]).ToArray();
        Assert.Contains((int)first["Id"], removed);
        Assert.Contains(second.id, removed);
        JToken now = Assert.Single(list, a => KindOf((int)a["Id"]) == kind);
        Assert.Equal(Expected(kind, second.requirement_value), (int)now["Id"]);
        TestGame.Run("wait 3");
    }

    [Fact]
    public void ProgressIsSavedWithTheRoleAndReadBack()
    {
        Ready();
        JToken forum = Open(Ask(1010), DailyType.Forum, DailyValueType.Count);
        int value = (int)forum["TargetValue"];
        for (int i = (int)forum["CurrentValue"]; i < value; i++)
            TestGame.Run(Event(DailyType.Forum));
        // The finished tier makes way for the next one, at the same progress.
        int next = Expected(KindOf((int)forum["Id"]), value);

        // The role is written out by the autosave (at 60 s, then every 45 s).
        TestGame.Run("wait 61");
        string saved = File.ReadAllText(Path.Combine(TestGame.Persistent, "PlayerPrefs.txt"));
        // Android reports that its copy of the role failed: the game reads its own save back.
        TestGame.Run(TestGame.Message(1101, "{\"authState\":\"getDataError\"}"));
        JArray list = Ask(1010);

        Assert.Contains(next + "," + value + ",", saved);
        JToken now = Assert.Single(list, a => KindOf((int)a["Id"]) == KindOf(next));
        Assert.Equal(next, (int)now["Id"]);
        Assert.Equal(value, (int)now["CurrentValue"]);
    }

    // --- helpers ---

    private static string Event(DailyType type)
    {
        return TestGame.Message(1402, "{\"dailyType\":" + type.GetHashCode() + "}");
    }

    /// <summary>The game's answer to Android's question: a list.</summary>
    private static JArray Ask(int id)
    {
        return (JArray)TestGame.Body(Assert.Single(TestGame.Run(TestGame.Message(id, string.Empty)).WithId(id)));
    }

    /// <summary>
    /// A new role's clock runs from its intro on (Android's 1300), and whatever the pet was doing
    /// has ended.
    /// </summary>
    private static void Ready()
    {
        TestGame.PlayIntro();
        PlayerManager.RestActionState();
    }

    /// <summary>Sends each unfinished guide task's event as often as it still needs.</summary>
    private static List<JObject> DoGuide()
    {
        Ask(1050);
        List<JObject> sent = new List<JObject>();
        foreach (GuideData task in BaseManager<GuideManager>.Instance().CurrentData.Values.ToList())
        {
            for (int i = task.CurrentValue; i < task.TargetValue; i++)
                sent.AddRange(TestGame.Run(Event(task.mGetType())));
        }
        return sent;
    }

    /// <summary>The achievement rows of this test's range.</summary>
    private static IEnumerable<achievementData> Ours()
    {
        return ExcelData.Instance.GetachievementDic().Values.Where(r => r.id >= 200 && r.id < 300);
    }

    private static int KindOf(int id)
    {
        achievementData row = ExcelData.Instance.GetachievementData(id);
        return row.type * 10 + row.value_type;
    }

    /// <summary>The tier a kind shows at that progress: the lowest not reached, else the top.</summary>
    private static int Expected(int kind, int progress)
    {
        List<achievementData> tiers = Ours().Where(r => r.type * 10 + r.value_type == kind).OrderBy(r => r.requirement_value).ToList();
        achievementData open = tiers.FirstOrDefault(r => r.requirement_value > progress);
        return open.id != 0 ? open.id : tiers.Last().id;
    }

    /// <summary>The kind's tier in the 1010 answer, which must still be open.</summary>
    private static JToken Open(JArray list, DailyType type, DailyValueType valueType)
    {
        JToken tier = Assert.Single(list, a => KindOf((int)a["Id"]) == type.GetHashCode() * 10 + valueType.GetHashCode());
        Assert.False((bool)tier["IsComplete"]);
        return tier;
    }

    /// <summary>The tier advanced by that much: a 1400, or its finish when that reaches its target.</summary>
    private static void AssertCounted(List<JObject> sent, JToken tier, int add)
    {
        int id = (int)tier["Id"];
        int value = (int)tier["CurrentValue"] + add;
        if (value >= (int)tier["TargetValue"])
            Assert.Contains(sent, m => IsFinish(m, "achievement_finish", "achievement_id", id));
        else
            Assert.Contains(sent, m => IsProgress(m, DataType.Achievement, id, value, false));
    }

    private static bool IsProgress(JObject message, DataType type, int id, int value, bool complete)
    {
        if ((int)message["MsgId"] != 1400)
            return false;
        JToken body = TestGame.Body(message);
        return (int)body["mType"] == type.GetHashCode() && (int)body["mDataId"] == id
            && (int)body["mCurrentValue"] == value && (bool)body["IsComplete"] == complete;
    }

    private static bool IsFinish(JObject message, string eventId, string key, int id)
    {
        if ((int)message["MsgId"] != 2001)
            return false;
        JToken body = TestGame.Body(message);
        return (string)body["eventid"] == eventId && (string)JObject.Parse((string)body["mDictValues"])[key] == id.ToString();
    }

    /// <summary>The vigor a reward list gives the role now (scaled by its life state).</summary>
    private static int VigorOf(RewardData[] rewards)
    {
        return rewards.Where(r => r.Type == RewardType.RewardVigor)
            .Sum(r => BaseManager<LifeManager>.Instance().GetExpansionValue(r.RewardValue));
    }

    /// <summary>Whether that line comes on screen within 30 s (the reward panel queues its notices).</summary>
    private static bool Shown(string line)
    {
        for (int i = 0; i < 60; i++)
        {
            if (Session.Show().Contains(line))
                return true;
            TestGame.Run("wait 0.5");
        }
        return false;
    }
}

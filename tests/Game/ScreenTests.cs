/*
 * Drives the shared game with the script commands of TestGame.Run, such as clicks, key presses,
 * waits and raw JSON messages. It checks the text tree that Session.Show renders, the Android
 * calls recorded in TestGame.Calls and the messages the game sends back, filtered by MsgId. Tests
 * run against one game and inherit whatever state earlier tests left behind. Any test that changes
 * the login, Android answers, the scene or the accompany mode puts it back in a finally block. The
 * helpers open the mode list only when it is missing, enter sleep mode through the loader, run one
 * timed voice round and find main-panel objects even while they are hidden.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main panel, the sleep mode with its music, the forum and voice buttons and Escape, as the
/// user drives them from Host on the shared game.
/// </summary>
public class ScreenTests
{
    /// <summary>
    /// Doubled braces are literal braces for string.Format, and {0} lands inside the quoted MsgBody
    /// string, so the inserted talk result must already have its quotes escaped as \".
    /// </summary>
    private const string VoiceReply = "{{\"MsgId\":2006,\"MsgBody\":\"{0}\"}}";

    [Fact]
    public void MainPanelShowsLifeAndTheModesOfTheAccompanyTable()
    {
        OpenModeList();
        string screen = Session.Show();

        // Each digit of the life value has its own slot and sprite, so a life of 85 must render
        // num0 [num_8] and num1 [num_5].
        string life = PlayerDict.player.Property.LifeValue.ToString();
        for (int i = 0; i < life.Length; i++)
            Assert.Contains("LifePanel/Num/num" + i + " [num_" + life[i] + "]", screen);
        // An enum's hash code is its underlying integer, so the sprite index is the state's value
        // less one: state 1 expects main_UI_Life_0.
        int state = BaseManager<LifeManager>.Instance().GetState().GetHashCode() - 1;
        Assert.Contains("LifePanel/BackGround [main_UI_Life_" + state + "]", screen);
        Assert.Contains("ModeView/ModeItem1/NormalName [mode_1_normal]", screen);
        Assert.Contains("ModeView/ModeItem2/LockName [mode_2_lock]", screen);
    }

    [Fact]
    public void AGuestChoosingAModeIsAskedToLogIn()
    {
        // User 7's role is saved, to be read back when the guest is done.
        JToken role = TestGame.Body(TestGame.Run(TestGame.Message(1100)).WithId(1100)[0]);
        // The role is stored as compact JSON under the _7 keys, which is what the restore after
        // the guest session reads.
        PlayerPrefs.SetString("Param_7", role["SendParam"].ToString(Newtonsoft.Json.Formatting.None));
        PlayerPrefs.SetString("Property_7", role["SendProperty"].ToString(Newtonsoft.Json.Formatting.None));
        // An auth state of logout turns the session into a guest for the clicks below.
        TestGame.Run("{\"MsgId\":1101,\"MsgBody\":\"{\\\"authState\\\":\\\"logout\\\"}\"}");
        try
        {
            OpenModeList();
            // Recording the call count first means that only the Android calls made by this click
            // are searched.
            int from = TestGame.Calls.Count;
            List<JObject> sent = TestGame.Run("click ModeItem1", "wait 1");

            Assert.Contains("intentLogin(Unity_MainPanel)", TestGame.Calls.GetRange(from, TestGame.Calls.Count - from));
            // Without a 1404 message the mode never switched, which is why the accompany type is
            // still Normal.
            Assert.Empty(sent.WithId(1404));
            Assert.Equal(ACCOMPANY_TYPE.Normal, MapInfo.accompanyType);
        }
        finally
        {
            // This sits in finally so the login comes back even when an assertion fails and later
            // tests never inherit a guest.
            TestGame.Run("{\"MsgId\":1101,\"MsgBody\":\"{\\\"authState\\\":\\\"getDataError\\\"}\"}");
        }
        // Once the guest is gone, the character id comes back from the role saved under the _7
        // keys.
        Assert.Equal(7, CharacterConfig.CharacterId);
    }

    [Fact]
    public void ALockedModeShowsItsComingSoonText()
    {
        OpenModeList();
        List<JObject> sent = TestGame.Run("click ModeItem2");

        // The prompt text opens with two line breaks, and carriage returns are stripped so the
        // match does not depend on line endings.
        Assert.Contains("PromptBoxPanel/Panel/Back/ImageRect/Text \"\n\n吾辈尚在努力开发ing……敬请期待!\"", Session.Show().Replace("\r", ""));
        Assert.Empty(sent.WithId(1404));
        // Clicking the mask closes the prompt so it does not cover the panel in later tests.
        TestGame.Run("click PromptBoxPanel/Panel/mask");
    }

    [Fact]
    public void AnOpenModeGoesThroughTheLoaderToTheSleepSceneAndEscapeComesBack()
    {
        OpenModeList();
        List<JObject> sent = TestGame.Run("click ModeItem1", "wait 1");
        // Choosing an open mode tells the other side with a 1404 whose IsAccompany is true, before
        // the loader appears.
        Assert.True((bool)TestGame.Body(sent.WithId(1404)[0])["IsAccompany"]);
        Assert.Contains("LoaderWindow/LoaderPanel/BackGround/Image [loading_", Session.Show());

        // After the three-second load, map 2 holds the sleep scene, the mode panel replaces the
        // main panel and the first sleep track is named.
        TestGame.Run("wait 3");
        Assert.Equal(2, MapInfo.ResMapID);
        Assert.Equal(ACCOMPANY_TYPE.Sleep, MapInfo.accompanyType);
        Assert.Contains("SceneWindow/ModePanel/BottomLeft/MusicTools/Name/Info/Text \"星空摇篮曲\"", Session.Show());
        Assert.DoesNotContain("SceneWindow/MainPanel/", Session.Show());

        // Escape leaves the scene only after the scene has settled, and the four-second wait
        // covers the loader back to map 1.
        sent = TestGame.Run("wait 2", "key Escape", "wait 4");
        // The scene_accompany tracking event carries mDictValues as a JSON string, so it is parsed
        // a second time to read the mode.
        JToken buried = TestGame.Body(sent.WithId(2001).Find(m => (string)TestGame.Body(m)["eventid"] == "scene_accompany"));
        Assert.Equal("sleep", (string)JObject.Parse((string)buried["mDictValues"])["mode"]);
        Assert.False((bool)TestGame.Body(sent.WithId(1404)[0])["IsAccompany"]);
        Assert.Equal(1, MapInfo.ResMapID);
        Assert.Contains("SceneWindow/MainPanel/", Session.Show());
        Assert.DoesNotContain("SceneWindow/ModePanel/", Session.Show());
    }

    [Fact]
    public void TheMusicPanelPlaysPausesAndGoesOnOverTheSleepTracksWithTheTitleScrolling()
    {
        EnterSleep();
        try
        {
            Text title = GameObject.Find("MusicTools/Name/Info/Text").GetComponent<Text>();
            // The title's starting x is kept so the test can check that playback scrolls it to the
            // left.
            float start = title.rectTransform.anchoredPosition.x;
            TestGame.Run("click MusicTools/Play", "wait 0.5");
            Assert.True(Playing("sleep_01"));
            Assert.True(title.rectTransform.anchoredPosition.x < start);

            // The second click pauses the track, and after three seconds the title still names the
            // first track.
            TestGame.Run("click MusicTools/Play", "wait 3");
            Assert.False(Playing("sleep_01"));
            Assert.Equal("星空摇篮曲", title.text);

            // Next moves to the second sleep track and renames the title at once.
            TestGame.Run("click MusicTools/Next");
            Assert.True(Playing("sleep_02"));
            Assert.Equal("月光小夜曲", title.text);

            // The placeholder clip lasts 1 s: the player goes on by itself, past the Home track.
            TestGame.Run("wait 1.6");
            Assert.True(Playing("sleep_01"));
            Assert.Equal("星空摇篮曲", title.text);
        }
        finally
        {
            // Escape runs in finally so a failing assertion still leaves the game on the main
            // panel.
            TestGame.Run("key Escape", "wait 4");
        }
        // Leaving the scene must stop the sleep music as well.
        Assert.False(Playing("sleep_01"));
    }

    [Fact]
    public void TheSleepSceneCountsAccompanyTimeEveryFiveSeconds()
    {
        TestGame.Run("{\"MsgId\":1010,\"MsgBack\":false,\"MsgBody\":\"\"}");
        EnterSleep();
        List<JObject> sent;
        try
        {
            // 10.5 seconds spans two five-second ticks, so exactly two reports for data id 601 are
            // expected.
            sent = TestGame.Run("wait 10.5");
        }
        finally
        {
            TestGame.Run("key Escape", "wait 4");
        }
        List<int> values = sent.WithId(1400).FindAll(m => (int)TestGame.Body(m)["mDataId"] == 601)
            .ConvertAll(m => (int)TestGame.Body(m)["mCurrentValue"]);
        Assert.Equal(2, values.Count);
        // Two reports of the same counter five apart show that each tick adds five seconds.
        Assert.Equal(5, values[1] - values[0]);
    }

    [Fact]
    public void EscapeOnTheMainPanelDoesNothing()
    {
        TestGame.Run("wait 1");
        // Escape on the main panel sends neither a tracking event nor a mode change, and the panel
        // stays shown.
        List<JObject> sent = TestGame.Run("key Escape", "wait 1");

        Assert.Empty(sent.WithId(2001));
        Assert.Empty(sent.WithId(1404));
        Assert.True(MainPanel("").activeInHierarchy);
    }

    [Fact]
    public void TheForumButtonAsksAndroidToOpenTheForum()
    {
        TestGame.PlayIntro();
        GameObject forum = MainPanel("ImagePanel/Platform_button");
        // The forum button shows up after some time, so this polls in ten-second steps for up to
        // 620 seconds.
        for (int i = 0; i < 62 && !forum.activeSelf; i++)
            TestGame.Run("wait 10");
        Assert.True(forum.activeSelf);

        int from = TestGame.Calls.Count;
        TestGame.Run("click ImagePanel/Platform_button");

        // The click hands off to Android through openActivityByUri(forum) and then hides the
        // button.
        Assert.Contains("openActivityByUri(forum)", TestGame.Calls.GetRange(from, TestGame.Calls.Count - from));
        Assert.False(forum.activeSelf);
    }

    [Fact]
    public void TheVoiceButtonSends2005AndPlaysTheVoiceUnfoldRowOfThe2006Reply()
    {
        TestGame.PlayIntro();
        // The click sends exactly one 2005 request and plays the listening line straight away.
        List<JObject> sent = TestGame.Run("click Voice_button", "wait 0.5");
        Assert.Single(sent.WithId(2005));
        Assert.Contains("\"我在听，你说吧~\"", Session.Show());

        // A successful curLife reply plays its line, and the voice button stays hidden while the
        // line plays.
        TestGame.Run("wait 2", Reply("{\\\"domain\\\":\\\"instruction\\\",\\\"intent\\\":\\\"curLife\\\",\\\"status\\\":\\\"success\\\"}"), "wait 0.5");
        Assert.Contains("\"我现在元气满满!\"", Session.Show());
        Assert.False(MainPanel("ImagePanel/Voice_button").activeSelf);

        TestGame.Run("wait 2");
        // Two seconds later the line has finished, the button is back and the voice state is End.
        Assert.True(MainPanel("ImagePanel/Voice_button").activeSelf);
        Assert.Equal(VoiceState.End, BaseManager<VoiceAssistantManager>.Instance().m_state);

        // A setting answer is looked up by its setting type too.
        Talk(Reply("{\\\"domain\\\":\\\"setting\\\",\\\"intent\\\":\\\"set\\\",\\\"settingtype\\\":\\\"flashlight_on\\\",\\\"status\\\":\\\"success\\\"}"));
        Assert.Contains("\"好的，交给我吧~\"", Session.Show());
        TestGame.Run("wait 2");
        Assert.True(MainPanel("ImagePanel/Voice_button").activeSelf);
        Assert.Equal(VoiceState.End, BaseManager<VoiceAssistantManager>.Instance().m_state);
    }

    [Fact]
    public void AnAppThatIsNotInstalledGetsTheInstallHintOnTheBarAndTheTalkEnds()
    {
        TestGame.PlayIntro();
        Talk(Reply("{\\\"domain\\\":\\\"app\\\",\\\"intent\\\":\\\"open\\\",\\\"status\\\":\\\"success\\\",\\\"resultInfo\\\":\\\"uninstalled\\\",\\\"appname\\\":\\\"WeChat\\\"}"));
        Assert.Contains("PromptBarPanel/Panel/BottomRoot/BottomScrollText \"试试说 安装WeChat\"", Session.Show());

        TestGame.Run("wait 10");
        Assert.DoesNotContain("PromptBarPanel", Session.Show());
        Assert.True(MainPanel("ImagePanel/Voice_button").activeSelf);
        // A head tap afterwards still sends the touch event, so the ended talk does not block
        // input.
        Assert.Contains(TestGame.Run("tap toubu", "wait 0.5").WithId(2001), m => (string)TestGame.Body(m)["eventid"] == "touch");
    }

    [Fact]
    public void AnOpenReplyWithoutResultInfoAndAReplyWithNoRowBothEndTheTalk()
    {
        TestGame.PlayIntro();
        // An open reply without resultInfo falls back to the plain acknowledgement line.
        Talk(Reply("{\\\"domain\\\":\\\"app\\\",\\\"intent\\\":\\\"open\\\",\\\"status\\\":\\\"success\\\"}"));
        Assert.Contains("\"好的，交给我吧~\"", Session.Show());
        TestGame.Run("wait 2");
        Assert.Equal(VoiceState.End, BaseManager<VoiceAssistantManager>.Instance().m_state);

        // voice_unfold has no row for this intent: nothing plays, and the talk is over.
        Talk(Reply("{\\\"domain\\\":\\\"instruction\\\",\\\"intent\\\":\\\"weather\\\",\\\"status\\\":\\\"success\\\"}"));
        Assert.Equal(VoiceState.End, BaseManager<VoiceAssistantManager>.Instance().m_state);
    }

    [Fact]
    public void WithoutNetworkOrRecordPermissionTheVoiceButtonAnswersAndSendsNothing()
    {
        TestGame.PlayIntro();
        // The Android stub answers isNotNetworkStatus with true, so the button speaks the offline
        // line and sends no request.
        AndroidJavaObject.Answers["isNotNetworkStatus"] = "true";
        List<JObject> sent;
        try
        {
            sent = TestGame.Run("click Voice_button", "wait 0.5");
            Assert.Contains("\"网络断开了哦\"", Session.Show());
            TestGame.Run("wait 2");
        }
        finally
        {
            AndroidJavaObject.Answers.Remove("isNotNetworkStatus");
        }
        // A permission state of 1 makes the button speak its line and ask Android to open the
        // record permission.
        AndroidJavaObject.Answers["recordAudioPermissionState"] = "1";
        int from = TestGame.Calls.Count;
        try
        {
            // Both clicks are gathered into one list, so the 2005 check below covers both.
            sent.AddRange(TestGame.Run("click Voice_button", "wait 0.5"));
            Assert.Contains("\"需要录音权限哦\"", Session.Show());
            TestGame.Run("wait 2");
        }
        finally
        {
            AndroidJavaObject.Answers.Remove("recordAudioPermissionState");
        }
        // Only calls made after the network answer was removed are searched, so this request comes
        // from the permission case.
        Assert.Contains("openRecordAudioPermission()", TestGame.Calls.GetRange(from, TestGame.Calls.Count - from));
        Assert.Empty(sent.WithId(2005));
        Assert.True(MainPanel("ImagePanel/Voice_button").activeSelf);
    }

    [Fact]
    public void ThreeNotUnderstoodRepliesInARowGiveTheVoiceTips()
    {
        TestGame.PlayIntro();
        GameObject tips = MainPanel("ImagePanel/Voice_Tips");
        // Trace: fail, fail, then a success that resets the count, then fail and fail make only
        // two in a row, and the tips stay hidden.
        string fail = Reply("{\\\"status\\\":\\\"fail\\\"}");
        Talk(fail);
        Talk(fail);
        Talk(Reply("{\\\"domain\\\":\\\"instruction\\\",\\\"intent\\\":\\\"curLife\\\",\\\"status\\\":\\\"success\\\"}"));
        Talk(fail);
        Assert.Contains("\"我没听懂呢\"", Session.Show());
        Talk(fail);
        Assert.False(tips.activeSelf);

        // This fifth fail is the third in a row, which shows the tips, and ten seconds later they
        // hide again.
        Talk(fail);
        Assert.True(tips.activeSelf);
        TestGame.Run("wait 10");
        Assert.False(tips.activeSelf);
    }

    [Fact]
    public void APromptBarShownBeforeItsPanelWokeShowsItsText()
    {
        TestGame.Run("wait 0");
        // Each bar is cloned from the prompt prefab and deactivated before its PromptBarPanel is
        // added. Unity delays Awake on inactive objects, so Show runs before the panel has woken.
        System.Func<string, PromptBarPanel> early = name =>
        {
            GameObject bar = RPrefab.Generate(ResourcePath.kUIPromptPath, "PromptBarPanel");
            bar.name = name;
            bar.SetActive(false);
            // DontDestroyOnLoad keeps the bars alive across scene loads, which lets the check
            // below see them later.
            Object.DontDestroyOnLoad(bar);
            return bar.AddComponent<PromptBarPanel>();
        };
        early("EarlyBarA").Show("早到的提示");
        early("EarlyBarB").Show(new PromptBar(PushMessageType.None, "另一条", Color.white, PromptBar.kFontSize, PromptBarAlign.BottomCenter));

        // Half a second later both the string overload and the PromptBar overload show their text
        // in TopStayText.
        TestGame.Run("wait 0.5");
        Assert.Contains("EarlyBarA/Panel/TopRoot/TopStayText \"早到的提示\"", Session.Show());
        Assert.Contains("EarlyBarB/Panel/TopRoot/TopStayText \"另一条\"", Session.Show());
        // Three seconds later both bars are gone from the screen.
        TestGame.Run("wait 3");
        Assert.DoesNotContain("EarlyBar", Session.Show());
    }

    /// <summary>One voice round: the button, the start row, then Android's reply.</summary>
    private static void Talk(string reply)
    {
        // The first wait lets any earlier round finish. The 2.5 s wait lets the start line play
        // before the reply, and the last 0.5 s lets the answer begin.
        TestGame.Run("wait 2", "click Voice_button", "wait 2.5", reply, "wait 0.5");
    }

    private static string Reply(string talkResult)
    {
        return string.Format(VoiceReply, talkResult);
    }

    private static void OpenModeList()
    {
        TestGame.Run("wait 1");
        // The list is opened only when missing, so repeated calls within the shared game do not
        // click ChooseMode again.
        if (!Session.Show().Contains("ModeView/ModeItem1/"))
            TestGame.Run("click ChooseMode");
    }

    private static void EnterSleep()
    {
        OpenModeList();
        // Four seconds covers the loader into the sleep scene, and the assertion stops callers
        // from running in the wrong mode.
        TestGame.Run("click ModeItem1", "wait 4");
        Assert.Equal(ACCOMPANY_TYPE.Sleep, MapInfo.accompanyType);
    }

    /// <summary>Whether an audio source plays that music track.</summary>
    private static bool Playing(string clip)
    {
        foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
        {
            // A paused or stopped source with the right clip does not count, which is how the
            // pause check fails it.
            if (source.clip != null && source.clip.name == clip && source.isPlaying)
                return true;
        }
        return false;
    }

    /// <summary>The main panel's object at that path, shown or not.</summary>
    private static GameObject MainPanel(string path)
    {
        Transform panel = SceneWindow.Instance().FindPanel("MainPanel").transform;
        // An empty path returns the panel itself. Transform.Find also finds inactive children,
        // which GameObject.Find would skip, so hidden buttons can still be checked.
        return (path.Length == 0 ? panel : panel.Find(path)).gameObject;
    }
}

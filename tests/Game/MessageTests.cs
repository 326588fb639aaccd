/*
 * Sends Android messages to the shared game and checks its replies, the screen and the log. Answer
 * sends one message and returns the body of the single reply with the same id. CardShowing polls
 * the screen until a notice card with some text appears. Logs collects log lines of one type while
 * commands run. Many tests change the role, the saved roles in PlayerPrefs, the sound answer or
 * the scene window. They put these back in a finally block so the next test finds user 7's role
 * and an open scene.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Android messages to the booted game: role, account, notices, sound, screen (issue 4).
/// </summary>
public class MessageTests
{
    public MessageTests()
    {
        TestGame.Run(); // boots the shared game first
    }

    private static JToken Answer(int id, string body = "")
    {
        // Single throws unless exactly one reply with that id was sent, so an extra or missing
        // reply fails the test.
        return TestGame.Body(TestGame.Run(TestGame.Message(id, body)).WithId(id).Single());
    }

    private static string RoleName()
    {
        return (string)Answer(1001)["mName"];
    }

    private static string Notice(int type, string title, string content)
    {
        // Notice(3, "Tom", "hello there") gives message 1006 with the compact body
        // {"Type":3,"Title":"Tom","Content":"hello there"}.
        return TestGame.Message(1006, new JObject { ["Type"] = type, ["Title"] = title, ["Content"] = content }.ToString(Formatting.None));
    }

    /// <summary>Waits until a notice card shows that text; returns the card's path.</summary>
    private static string CardShowing(string text)
    {
        for (int i = 0; i < 60; i++)
        {
            // A card's text appears in quotes as "Title:Content". Matching the opening quote plus
            // a prefix means the text must start the label: "Tom:hello" finds the card showing
            // "Tom:hello there".
            string line = Session.Show().Split('\n').FirstOrDefault(l => l.Contains("PromptPopPanel/") && l.Contains("\"" + text));
            if (line != null)
                return line.Substring(0, line.IndexOf("/InfoPanel/"));
            TestGame.Run("wait 0.5");
        }
        // After 60 half-second waits, 30 s in all, no card has shown, so the result is null.
        return null;
    }

    private static int SceneLines()
    {
        // The number of screen lines under /SceneWindow/ drops when the window closes. Tests
        // compare the count rather than look for one path.
        return Session.Show().Split('\n').Count(l => l.Contains("/SceneWindow/"));
    }

    /// <summary>Runs the commands; returns the logs of that type, and the messages sent.</summary>
    private static List<string> Logs(LogType type, out List<JObject> sent, params string[] commands)
    {
        List<string> logs = new List<string>();
        // Only messages of the given type are kept. The stack trace is ignored.
        Application.LogCallback record = (text, stack, t) => { if (t == type) logs.Add(text); };
        Application.logMessageReceived += record;
        try
        {
            sent = TestGame.Run(commands);
        }
        finally
        {
            Application.logMessageReceived -= record;
        }
        return logs;
    }

    [Fact]
    public void QueryRoleInfoAnswersTheRoleAndThenPushesBoundValues()
    {
        JToken role = Answer(1100);
        JToken info = Answer(1001);

        // Answer 1001 must repeat the name and bound values of the role in 1100.
        Assert.Equal((string)role["SendParam"]["Name"], (string)info["mName"]);
        Assert.Equal((int)role["SendProperty"]["Exp"], (int)info["mExp"]);
        Assert.Equal((int)role["SendProperty"]["ExpForNextLevel"], (int)info["mExpNeed"]);
        Assert.Equal((int)role["SendProperty"]["AccompanyDays"], (int)info["AccompanyDays"]);
        Assert.Equal((int)role["SendProperty"]["AccompanyVigor"], (int)info["AccompanyVigor"]);
        Assert.True((int)info["mRelation"] >= 1 && (int)info["mRelationStar"] >= 1);
        // 15 minutes away from the app cost a life point, which is pushed as 1401 (LifeValue = 1).
        Assert.Contains(TestGame.Run("pause", "wait 901", "resume").WithId(1401), m => (int)TestGame.Body(m)["mBindingPropertys"] == 1);
    }

    [Fact]
    public void QueryRoleDataAnswersParamAndPropertyOnlyWhenAskedTo()
    {
        JToken role = Answer(1100);

        // The role's object id and its character id are both 7, the user id.
        Assert.Equal(7, (int)role["SendParam"]["ObjID"]);
        Assert.Equal(7, (int)role["SendProperty"]["CharacterID"]);
        // The same two messages, sent with false as the last argument, get no reply at all.
        Assert.Empty(TestGame.Run(TestGame.Message(1100, "", false), TestGame.Message(1001, "", false)));
    }

    [Fact]
    public void GetDataSuccessTakesTheRoleAndroidAnswers()
    {
        JObject role = (JObject)Answer(1100);
        string name = (string)role["SendParam"]["Name"];
        // The server keeps the progress lists as lists, not as the JSON strings the game saves.
        JObject server = (JObject)role.DeepClone();
        foreach (string list in new[] { "DailyData", "TaskData", "GuideData", "AchieveData" })
            server["SendParam"][list] = JArray.Parse((string)role["SendParam"][list]);
        server["SendParam"]["Name"] = "Lulu";
        // The game reads the role from Android's getRoleDataJsonStr answer when it is told
        // getDataSuccess.
        AndroidJavaObject.Answers["getRoleDataJsonStr"] = server.ToString(Formatting.None);
        try
        {
            TestGame.Run(TestGame.Message(1001, "", false));
            List<JObject> sent = TestGame.Run(TestGame.Message(1101, "{\"authState\":\"getDataSuccess\"}"));

            Assert.Equal("Lulu", RoleName());
            // Bound values are pushed again (Exp = 3).
            Assert.Contains(sent.WithId(1401), m => (int)TestGame.Body(m)["mBindingPropertys"] == 3 && (int)TestGame.Body(m)["mPropertyValue"] == (int)role["SendProperty"]["Exp"]);

            // An answer that does not parse keeps the role.
            AndroidJavaObject.Answers["getRoleDataJsonStr"] = "{not json";
            TestGame.Run(TestGame.Message(1101, "{\"authState\":\"getDataSuccess\"}"));
            Assert.Equal("Lulu", RoleName());
        }
        finally
        {
            AndroidJavaObject.Answers.Remove("getRoleDataJsonStr");
            // The original name is restored through 1407, because the shared role would otherwise
            // stay "Lulu".
            TestGame.Run(TestGame.Message(1407, "{\"roleName\":\"" + name + "\"}"));
        }
    }

    [Fact]
    public void LogoutAndGetDataErrorSwitchToTheSavedRoleOfEachAccount()
    {
        JObject role = (JObject)Answer(1100);
        string name = (string)role["SendParam"]["Name"];
        // The device has saved the role of user 7 and one of the logged-out user (id 0).
        PlayerPrefs.SetString("Param_7", role["SendParam"].ToString(Formatting.None));
        PlayerPrefs.SetString("Property_7", role["SendProperty"].ToString(Formatting.None));
        JObject guest = (JObject)role.DeepClone();
        guest["SendParam"]["Name"] = "Guest";
        guest["SendParam"]["ObjID"] = 0;
        guest["SendProperty"]["CharacterID"] = 0;
        PlayerPrefs.SetString("Param_0", guest["SendParam"].ToString(Formatting.None));
        PlayerPrefs.SetString("Property_0", guest["SendProperty"].ToString(Formatting.None));
        try
        {
            TestGame.Run(TestGame.Message(1101, "{\"authState\":\"logout\"}"));
            // Logging out switches to user 0's saved role, which is named "Guest".
            Assert.Equal("Guest", RoleName());

            List<JObject> sent = TestGame.Run(TestGame.Message(1101, "{\"authState\":\"getDataError\"}"));
            Assert.Equal(name, RoleName());
            // getDataError goes back to user 7's saved role and pushes the side cards (1403)
            // again.
            Assert.NotEmpty(sent.WithId(1403));
        }
        finally
        {
            // Empty strings clear the saved guest role. The final getDataError brings back user
            // 7's role for the later tests.
            PlayerPrefs.SetString("Param_0", string.Empty);
            PlayerPrefs.SetString("Property_0", string.Empty);
            TestGame.Run(TestGame.Message(1101, "{\"authState\":\"getDataError\"}"));
        }
    }

    [Fact]
    public void LogoutToAnAccountWithNoSavedRoleStartsAFreshRole()
    {
        JObject role = (JObject)Answer(1100);
        PlayerPrefs.SetString("Param_7", role["SendParam"].ToString(Formatting.None));
        PlayerPrefs.SetString("Property_7", role["SendProperty"].ToString(Formatting.None));
        // User 0 has no saved role, so logging out must start a fresh one rather than reuse user
        // 7's.
        PlayerPrefs.SetString("Param_0", string.Empty);
        PlayerPrefs.SetString("Property_0", string.Empty);
        try
        {
            TestGame.Run(TestGame.Message(1101, "{\"authState\":\"logout\"}"));

            // The logged-out user's role is a new one, not user 7's.
            Assert.Equal(0, (int)Answer(1100)["SendParam"]["ObjID"]);
        }
        finally
        {
            PlayerPrefs.SetString("Param_0", string.Empty);
            PlayerPrefs.SetString("Property_0", string.Empty);
            TestGame.Run(TestGame.Message(1101, "{\"authState\":\"getDataError\"}"));
        }
        // Once the finally block has run, the game is back on user 7's role.
        Assert.Equal(7, (int)Answer(1100)["SendParam"]["ObjID"]);
    }

    [Fact]
    public void ChangeRoleNameRenamesTheRole()
    {
        string name = RoleName();
        try
        {
            TestGame.Run(TestGame.Message(1407, "{\"roleName\":\"Momo\"}"));
            Assert.Equal("Momo", RoleName());
        }
        finally
        {
            TestGame.Run(TestGame.Message(1407, "{\"roleName\":\"" + name + "\"}"));
        }
    }

    [Fact]
    public void PushedNoticeShowsAndCountsTowardMessagePush()
    {
        // Asking for the achievements lets their progress be pushed; row 101 counts Message_Push.
        JToken push = ((JArray)Answer(1010)).Single(a => (int)a["Id"] == 101);

        List<JObject> sent = TestGame.Run(Notice(3, "Tom", "hello there"));

        // A type 3 notice shows on a card as "Title:Content".
        Assert.NotNull(CardShowing("Tom:hello"));
        // The progress push for row 101 has mType 1, and its value is one above what 1010
        // reported.
        Assert.Contains(sent.WithId(1400), m => (int)TestGame.Body(m)["mType"] == 1 && (int)TestGame.Body(m)["mDataId"] == 101
            && (int)TestGame.Body(m)["mCurrentValue"] == (int)push["CurrentValue"] + 1);
    }

    [Fact]
    public void ClickedNoticeGoesBackToAndroidUnlessItIsThePets()
    {
        TestGame.Run(Notice(5, "Ann", "call me"));
        // Clicking a type 5 card sends 1006 back to Android with the same type, title and content.
        JToken back = TestGame.Body(TestGame.Run("click " + CardShowing("Ann:call")).WithId(1006).Single());
        Assert.Equal(5, (int)back["Type"]);
        Assert.Equal("Ann", (string)back["Title"]);
        Assert.Equal("call me", (string)back["Content"]);

        TestGame.Run(Notice(8, "Pet", "hungry!"));
        // A type 8 notice is the pet's own: clicking its card sends nothing back.
        Assert.Empty(TestGame.Run("click " + CardShowing("Pet:hungr")).WithId(1006));
    }

    [Fact]
    public void NoticesKeepShowingOneAfterAnother()
    {
        // The pet's own bubbles take the place of a shown notice: its idle AI stays off meanwhile.
        bool canAI = CharacterConfig.CanAI;
        CharacterConfig.CanAI = false;
        try
        {
            // Four notices arrive in one run. Each card is found in turn, so a later notice is not
            // lost while an earlier one is showing.
            TestGame.Run("wait 5", Notice(2, "A", "first"), Notice(2, "B", "second"), Notice(2, "C", "third"), Notice(2, "D", "fourth"));

            Assert.NotNull(CardShowing("A:first"));
            Assert.NotNull(CardShowing("B:second"));
            Assert.NotNull(CardShowing("C:third"));
            Assert.NotNull(CardShowing("D:fourth"));
        }
        finally
        {
            CharacterConfig.CanAI = canAI;
        }
    }

    [Fact]
    public void NoticesStillShowAfterLeavingTheSleepSceneWithACardUp()
    {
        TestGame.Run("wait 1");
        // The mode list may already be open, so ChooseMode is clicked only when ModeItem1 is not
        // on screen.
        if (!Session.Show().Contains("ModeView/ModeItem1/"))
            TestGame.Run("click ChooseMode");
        TestGame.Run("click ModeItem1", "wait 4");
        try
        {
            TestGame.Run(Notice(3, "Cat", "in sleep"));
            Assert.NotNull(CardShowing("Cat:in sl"));
        }
        finally
        {
            // Escape leaves the mode again, and the wait lets that finish, so the next notice is
            // shown outside it.
            TestGame.Run("key Escape", "wait 4");
        }
        TestGame.Run(Notice(3, "Ann", "after sleep"));
        Assert.NotNull(CardShowing("Ann:after"));
    }

    [Fact]
    public void ANoticeGivenBeforeTheCardPanelWokeShowsOnceItIsActive()
    {
        GameObject pops = RPrefab.Generate(ResourcePath.kUIPromptPath, "PromptPopPanel");
        pops.name = "EarlyPops";
        // The panel is inactive when the component is added and Show is called. The notice is
        // therefore given before the panel has woken.
        pops.SetActive(false);
        Object.DontDestroyOnLoad(pops);
        pops.AddComponent<PromptPopPanel>().Show(new MessageInfo { Type = PushMessageType.Sms, Title = "Eve", Content = "early" });

        pops.SetActive(true);
        TestGame.Run("wait 0.5");
        // Once the panel is active, the card appears under the panel's own "EarlyPops" path, not
        // the game's.
        Assert.Contains("EarlyPops/", Session.Show().Split('\n').Single(l => l.Contains("\"Eve:early\"")));
        pops.SetActive(false);
    }

    [Fact]
    public void NoticeWithoutBodyIsDroppedWithAnErrorAndTheGameGoesOn()
    {
        List<JObject> sent;
        // A message with a null body is logged as an ArgumentNullException and gets no 1006 reply.
        Assert.Contains(Logs(LogType.Exception, out sent, TestGame.Message(1006, null)), e => e.Contains("ArgumentNullException"));
        Assert.Empty(sent.WithId(1006));
        // The game still answers afterwards, so the failed message did not stop message handling.
        Assert.NotNull(RoleName());
    }

    [Fact]
    public void VoiceStateChangeSetsTheEffectVolumeFromAndroid()
    {
        AndroidJavaObject.Answers["isPlaySound"] = "true";
        try
        {
            TestGame.Run(TestGame.Message(2009, ""));
            // When Android says sound is on, the effect volume becomes 1.
            Assert.Equal(1f, AudioManager.Instance().EffectVolum);
        }
        finally
        {
            AndroidJavaObject.Answers.Remove("isPlaySound");
        }
        TestGame.Run(TestGame.Message(2009, ""));
        // With the answer removed, the next 2009 reads sound as off and sets the volume to 0.
        Assert.Equal(0f, AudioManager.Instance().EffectVolum);
    }

    [Fact]
    public void UnitySceneMessagesOpenAndCloseTheSceneWindow()
    {
        TestGame.Run(TestGame.Message(9043, ""));
        // 9043 opens the scene window. The line count taken here is the open state the later
        // checks compare with.
        int open = SceneLines();

        TestGame.Run(TestGame.Message(9044, ""));
        // 9044 closes the window, and a second 9043 brings back exactly as many lines as before.
        Assert.True(SceneLines() < open);
        TestGame.Run(TestGame.Message(9043, ""));
        Assert.Equal(open, SceneLines());
    }

    [Fact]
    public void SceneWindowStaysShutWhileTheIntroCartoonPlays()
    {
        TestGame.Run(TestGame.Message(9043, ""));
        int open = SceneLines();
        TestGame.Run(TestGame.Message(9044, ""));
        // While IsCartoon is true, 9043 leaves the window shut. The finally block clears the flag
        // and opens it again.
        CartoonManager.IsCartoon = true;
        try
        {
            TestGame.Run(TestGame.Message(9043, ""));
            Assert.True(SceneLines() < open);
        }
        finally
        {
            CartoonManager.IsCartoon = false;
            TestGame.Run(TestGame.Message(9043, ""));
        }
    }

    [Fact]
    public void LauncherScreenMessagesAreTakenAndDoNothing()
    {
        // The game's own log switch is off after boot; it is on only while these messages are taken.
        Print.logToggle = true;
        try
        {
            List<JObject> sent;
            // 9041 and 9042 log no "no callback" warning and send no reply.
            Assert.DoesNotContain(Logs(LogType.Warning, out sent, TestGame.Message(9041, ""), TestGame.Message(9042, "")), w => w.Contains("no callback"));
            Assert.Empty(sent);
        }
        finally
        {
            Print.logToggle = false;
        }
    }

    [Fact]
    public void MessageNobodyHandlesIsDroppedWithAWarning()
    {
        // The game's own log switch is off after boot; it is on only while this message is taken.
        Print.logToggle = true;
        try
        {
            List<JObject> sent;
            // An id with no handler logs this exact warning and sends nothing back.
            Assert.Contains(Logs(LogType.Warning, out sent, TestGame.Message(4242, "")), w => w.Contains("Message [4242] has no callback function!"));
            Assert.Empty(sent);
        }
        finally
        {
            Print.logToggle = false;
        }
        // After the dropped message the game still answers a role query.
        Assert.NotNull(RoleName());
    }
}

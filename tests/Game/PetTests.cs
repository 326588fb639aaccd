using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The pet as the person holding the phone meets it: touch, camera, time, the reward notice.
/// </summary>
public class PetTests
{
    static PetTests()
    {
        // The shared game boots before these tests look at it.
        TestGame.Run();
    }

    private static Player Pet
    {
        get { return PlayerDict.player; }
    }

    private static Camera SceneCamera
    {
        get { return GameObject.FindWithTag("MainCamera").GetComponent<Camera>(); }
    }

    /// <summary>Earlier taps have had their time: no tap spree window open, no little pet out.</summary>
    private static void LetTapsSettle()
    {
        TestGame.PlayIntro();
        TestGame.Run("wait 11");
    }

    private static List<JObject> Touches(List<JObject> sent)
    {
        return sent.WithId(2001).FindAll(m => (string)TestGame.Body(m)["eventid"] == "touch");
    }

    /// <summary>Runs a step (a second) at a time until the condition holds; false if it never did.</summary>
    private static bool WaitFor(Func<bool> condition, float seconds, List<JObject> sent = null, float step = 1f)
    {
        for (float waited = 0f; waited < seconds; waited += step)
        {
            List<JObject> s = TestGame.Run(FormattableString.Invariant($"wait {step}"));
            if (sent != null)
                sent.AddRange(s);
            if (condition())
                return true;
        }
        return false;
    }

    /// <summary>The life value as the main panel's number images show it.</summary>
    private static int LifeShown()
    {
        string digits = string.Empty;
        foreach (Match m in Regex.Matches(Session.Show(), @"LifePanel/Num/num\d \[num_(\d)\]"))
            digits += m.Groups[1].Value;
        return int.Parse(digits);
    }

    private static void SetLife(int value)
    {
        Pet.SetParamValue(ParamType.LifeValueType, -200);
        Pet.SetParamValue(ParamType.LifeValueType, value);
    }

    private static void SetMood(int value)
    {
        Pet.SetParamValue(ParamType.Mood, -100);
        Pet.SetParamValue(ParamType.Mood, value - 1);
    }

    /// <summary>The saved day goes back one, and the next minute's check finds a new day.</summary>
    private static List<JObject> NewDay()
    {
        TestGame.PlayIntro();
        DateTime now = DateTime.Now;
        Pet.SetParamValue(ParamType.YearType, now.Year);
        Pet.SetParamValue(ParamType.DayType, now.DayOfYear - 1);
        List<JObject> sent = new List<JObject>();
        Assert.True(WaitFor(() => sent.WithId(1008).Count > 0, 61, sent));
        return sent;
    }

    [Fact]
    public void TapOnTheHeadPlaysItsBehaviourSendsTouchAndAddsItsMood()
    {
        LetTapsSettle();
        SetMood(20);

        List<JObject> sent = TestGame.Run("tap toubu", "wait 0.5");

        Assert.Contains("head", (string)TestGame.Body(Assert.Single(Touches(sent)))["mDictValues"]);
        Assert.Contains("InfoPanel/Title \"好舒服~再摸摸我吧\"", Session.Show());
        Assert.Equal(25, Pet.Property.MoodValue);
    }

    [Fact]
    public void TapSpreeBringsOutTheLittlePetForSixAndAHalfSeconds()
    {
        LetTapsSettle();
        GameObject pet = null;
        List<JObject> sent = null;
        int taps = 0;
        // The day's first 10 taps always play; after them, more than 3 within 10 s is a spree.
        while (pet == null && taps < 20)
        {
            sent = TestGame.Run("tap toubu", "wait 0.3");
            taps++;
            pet = GameObject.Find("HousePet1");
        }

        Assert.NotNull(pet);
        Assert.True(taps >= 4);
        Assert.Empty(Touches(sent));
        TestGame.Run("wait 0.5");
        // It grows in from nothing, with the pake row's model.
        Assert.Equal(0.8f, pet.transform.localScale.x, 3);
        Assert.NotNull(pet.transform.Find("pet_001"));
        TestGame.Run("wait 5.4");
        Assert.True(pet != null);
        TestGame.Run("wait 0.4");
        Assert.True(pet == null);
    }

    [Fact]
    public void PinchZoomsWithinFortyAndSeventyDegrees()
    {
        for (int i = 0; i < 35; i++)
            TestGame.Run("pinch 50");
        Assert.Equal(40f, SceneCamera.fieldOfView);

        TestGame.Run("pinch -50");
        Assert.True(SceneCamera.fieldOfView > 40f);
        for (int i = 0; i < 35; i++)
            TestGame.Run("pinch -50");
        Assert.Equal(70f, SceneCamera.fieldOfView);
    }

    [Fact]
    public void PinchCountsTheCameraAchievementAtMostOncePerFiveSeconds()
    {
        // Android has asked for the achievements, so their progress is pushed (1400); a pinch
        // 5 s ago leaves no count pending from earlier cameras.
        TestGame.Run("{\"MsgId\":1010,\"MsgBack\":false,\"MsgBody\":\"\"}", "pinch 50", "wait 5");
        Func<List<JObject>, List<JToken>> camera = sent =>
            sent.WithId(1400).ConvertAll(m => TestGame.Body(m)).FindAll(b => (int)b["mDataId"] == 501);

        JToken first = Assert.Single(camera(TestGame.Run("pinch 50")));
        Assert.Empty(camera(TestGame.Run("pinch 50", "wait 4")));
        JToken next = Assert.Single(camera(TestGame.Run("wait 1", "pinch 50")));

        Assert.Equal((int)first["mCurrentValue"] + 1, (int)next["mCurrentValue"]);
    }

    [Fact]
    public void TwoFingerDragTurnsTheCameraRoundThePet()
    {
        // The pet stands still and nothing else turns the camera meanwhile.
        bool canAI = CharacterConfig.CanAI;
        CharacterConfig.CanAI = false;
        try
        {
            Pet.StopMove();
            GameSceneController.Instance().cameraFollow.AutoLook = false;
            TestGame.Run("wait 1");
            Transform camera = SceneCamera.transform;
            float yaw = camera.eulerAngles.y;

            TestGame.Run("drag 100 0", "wait 0.5");

            // 100 px is 0.53 cm on the stand-in's screen, at 30 degrees a centimetre.
            Assert.Equal(15.875f, Mathf.DeltaAngle(yaw, camera.eulerAngles.y), 1);
            Vector3 offset = camera.position - Pet.transform.position;
            Assert.Equal(1.1f, new Vector2(offset.x, offset.z).magnitude, 2);
        }
        finally
        {
            CharacterConfig.CanAI = canAI;
        }
    }

    [Fact]
    public void PressRotatingPastZeroDegreesSettlesTheCamera()
    {
        CameraFollow follow = GameSceneController.Instance().cameraFollow;
        follow.AutoLook = false;
        try
        {
            // 1500 frames of pressing turn the wanted angle 400 degrees down, below 0.
            follow.mfDir = -1;
            follow.mbPressRotate = true;
            for (int i = 0; i < 1500; i++)
                follow.UpdatePressRotate();
            follow.mbPressRotate = false;
            TestGame.Run("wait 3");
            Assert.False(follow.rotation);
        }
        finally
        {
            follow.mfDir = 1;
            follow.Reset();
            TestGame.Run("wait 3");
        }
    }

    [Fact]
    public void IdleAiPlaysTheRowOfTheCurrentMood()
    {
        // The intro or a saved role turns the AI on; a game that got its clock otherwise has it off.
        TestGame.PlayIntro();
        bool canAI = CharacterConfig.CanAI;
        CharacterConfig.CanAI = true;
        try
        {
            // Nothing else holds the pet, and an AI chain that another action cut off is over.
            PlayerManager.RestActionState();
            Pet.scenePathAI.StopAI();
            SetMood(90);
            Assert.True(WaitFor(() => Session.Show().Contains("\"心情超好，陪我玩吧\""), 420));
            SetMood(10);
            Assert.True(WaitFor(() => Session.Show().Contains("\"唉……有点闷闷不乐\""), 420));
        }
        finally
        {
            CharacterConfig.CanAI = canAI;
        }
    }

    [Fact]
    public void LifeRisesEveryTwentySecondsAndFullLifeRaisesTheMood()
    {
        TestGame.PlayIntro();
        SetLife(80);
        TestGame.Run("wait 5.5");
        SetLife(120);
        SetMood(40);
        float full = Time.time;
        Assert.Equal(120, LifeShown());

        Assert.True(WaitFor(() => LifeShown() == 121, 21, null, 1f / 30));
        TestGame.Run("wait 19.9");
        Assert.Equal(121, LifeShown());
        TestGame.Run("wait 0.2");
        Assert.Equal(122, LifeShown());

        // Full life (over 100) adds a mood point every 180 s, counted from the next 5 s check.
        TestGame.Run(FormattableString.Invariant($"wait {179 - (Time.time - full)}"));
        Assert.Equal(40, Pet.Property.MoodValue);
        TestGame.Run("wait 11");
        Assert.Equal(41, Pet.Property.MoodValue);
    }

    [Fact]
    public void PauseCostsALifePointPerNineHundredSecondsAway()
    {
        TestGame.PlayIntro();
        SetLife(80);
        Assert.True(WaitFor(() => LifeShown() == 81, 21));

        int minutes = Pet.Property.AccompanyTimes;

        // No frame runs while the app is away; only the real-time clock that measures the pause moves.
        TestGame.Run("pause", "wait 950", "resume");

        Assert.Equal(80, LifeShown());
        // The one-minute check reads real time too: it ends once on the first frame back.
        Assert.Equal(minutes + 1, Pet.Property.AccompanyTimes);
    }

    [Fact]
    public void EachMinuteCountsAccompanyTimeAndANewDayResetsTheDailies()
    {
        TestGame.PlayIntro();
        int minutes = Pet.Property.AccompanyTimes;

        NewDay();

        Assert.Contains("Times/text \"" + TimeUtils.FormatHMName(minutes + 1) + "\"", Session.Show());
        Assert.Equal(0, Pet.Property.TouchCount);
        JToken dailies = TestGame.Body(Assert.Single(TestGame.Run("{\"MsgId\":1007,\"MsgBack\":true,\"MsgBody\":\"\"}").WithId(1007)));
        Assert.Equal(6, ((JArray)dailies).Count);
        Assert.All(dailies, d => Assert.Equal(0, (int)d["CurrentValue"]));
    }

    [Fact]
    public void FinishedTaskSlidesTheRewardPanelInAndOutAfterThreeSeconds()
    {
        NewDay();
        Transform panel = GameObject.Find("BottomLeft").transform;

        // The phone reports that the user set the screen light: the hidden task 调亮屏幕 is done.
        TestGame.Run("{\"MsgId\":1402,\"MsgBack\":false,\"MsgBody\":\"{\\\"dailyType\\\":22}\"}", "wait 1");

        Assert.Contains("BottomLeft/Info \"调亮屏幕完成!\"", Session.Show());
        Assert.Contains("BottomLeft/Exp/text \"+10\"", Session.Show());
        Assert.Equal(-225f, panel.localPosition.x, 1);
        TestGame.Run("wait 3");
        Assert.Equal(-700f, panel.localPosition.x, 1);
    }
}

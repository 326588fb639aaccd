/*
 * Sends clothing and intro messages to the shared, already booted game through TestGame.Run and
 * checks the replies it sends back and the player's state. Outfit builds a body naming one outfit,
 * and Answer takes the single reply with a given id. WithBundles makes Android report the outfit
 * bundles as present for the length of one action. The tests share one player, so a test that
 * changes the outfit or CanAI puts it back in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Clothing (1200, 1201, 1202) and the intro cartoon (1300) through the booted game.
/// </summary>
public class ClothingTests
{
    private static string Outfit(int msgId, int clothingId)
    {
        // Outfit(1201, 3), for example, sends message 1201 with the body {"currentId":3}.
        return TestGame.Message(msgId, "{\"currentId\":" + clothingId + "}");
    }

    private static JToken Answer(List<JObject> sent, int msgId)
    {
        // Assert.Single fails when no reply with that id was sent, or when more than one was.
        return TestGame.Body(Assert.Single(sent.WithId(msgId)));
    }

    /// <summary>The Android side reports the outfits' packaged bundles as present.</summary>
    private static void WithBundles(System.Action action)
    {
        // Until the finally block removes the entry, every isFileExists call on the Android object
        // answers "true". Later tests then get the default answer again.
        AndroidJavaObject.Answers["isFileExists"] = "true";
        try
        {
            action();
        }
        finally
        {
            AndroidJavaObject.Answers.Remove("isFileExists");
        }
    }

    private static int Vigor
    {
        get { return PlayerDict.player.Property.AccompanyVigor; }
    }

    [Fact]
    public void QueryAnswersPushClothingsWithCurrentOutfitAndOwnership()
    {
        JToken body = Answer(TestGame.Run(TestGame.Message(1200, "")), 1200);

        Assert.Equal(PlayerDict.player.Param.DataID, (int)body["currentId"]);
        JArray list = (JArray)body["currentList"];
        // The list holds the four outfits 1 to 4, with acquire conditions 0, 1, 2 and 1.
        Assert.Equal(new[] { 1, 2, 3, 4 }, list.Select(c => (int)c["ClothingId"]));
        Assert.Equal(new[] { 0, 1, 2, 1 }, list.Select(c => (int)c["mAcquireCondition"]));
        Assert.True((bool)list[0]["IsHas"]);
        // Outfit 1 is owned from the start and outfit 4 is not.
        Assert.False((bool)list[3]["IsHas"]);
    }

    [Fact]
    public void PutOnChangesAvatarCountsAchievementAndReactsTwoSecondsLater()
    {
        TestGame.PlayIntro();
        JToken achievements = Answer(TestGame.Run(TestGame.Message(1010, "")), 1010);
        // Achievement row 301 counts outfit changes. Its value is read before the change so the
        // pushed progress can be compared with it.
        int changes = (int)achievements.First(a => (int)a["Id"] == 301)["CurrentValue"];
        // The target is always an outfit other than the current one: 2, unless 2 is already worn,
        // then 3.
        int target = PlayerDict.player.Param.DataID == 2 ? 3 : 2;

        WithBundles(() =>
        {
            List<JObject> sent = TestGame.Run(Outfit(1201, target));

            Assert.Equal(target, (int)Answer(sent, 1201)["currentId"]);
            // The avatar model is named "Aimiliya_0" plus the outfit id, so outfit 2 gives
            // Aimiliya_02.
            Assert.Equal("Aimiliya_0" + target, PlayerDict.player.avatar.name);
            // Of the 1400 progress pushes, exactly one is for row 301.
            JToken progress = sent.WithId(1400).Select(TestGame.Body).Single(p => (int)p["mDataId"] == 301);
            Assert.Equal(changes + 1, (int)progress["mCurrentValue"]);
            Assert.DoesNotContain("新衣服好看吗?", Session.Show());
            // The bubble is not there right after the change, and 2.5 s of waiting passes the
            // two-second delay.
            TestGame.Run("wait 2.5");
            Assert.Contains("新衣服好看吗?", Session.Show());
        });
    }

    [Fact]
    public void PutOnOutfitWithoutAvatarAnswersMinusOneAndKeepsTheAvatar()
    {
        TestGame.PlayIntro();
        TestGame.Run(TestGame.Message(1010, ""));
        int before = PlayerDict.player.Param.DataID;
        AvatarAgent avatar = PlayerDict.player.avatar;

        WithBundles(() =>
        {
            try
            {
                // 399 has no model_clothes row, so there is no model name to load.
                List<JObject> sent = TestGame.Run(Outfit(1201, 399), "wait 3");

                // The reply carries -1, not 399. The old avatar stays, still active, and no
                // achievement progress is pushed.
                Assert.Equal(-1, (int)Answer(sent, 1201)["currentId"]);
                Assert.Same(avatar, PlayerDict.player.avatar);
                Assert.True(avatar.gameObject.activeSelf);
                Assert.Empty(sent.WithId(1400));
            }
            finally
            {
                // The original outfit is put back, and the wait gives that switch time to play out
                // before the next test.
                TestGame.Run(Outfit(1201, before), "wait 5");
            }
        });
    }

    [Fact]
    public void BuyingWithEnoughVigorOwnsTheOutfitAndTakesItsPrice()
    {
        TestGame.Run(TestGame.Message(1200, ""));
        // The vigor is raised to 30 when it is lower, because outfit 2 costs 30, as the assertion
        // on the remaining vigor shows.
        if (Vigor < 30)
            PlayerDict.player.SetParamValue(ParamType.AccompanyVigorType, 30);
        int vigor = Vigor;

        List<JObject> sent = TestGame.Run(Outfit(1202, 2));

        Assert.True((bool)Answer(sent, 1202)["Success"]);
        Assert.Equal(vigor - 30, Vigor);
        JToken list = Answer(TestGame.Run(TestGame.Message(1200, "")), 1200)["currentList"];
        Assert.True((bool)list.First(c => (int)c["ClothingId"] == 2)["IsHas"]);
    }

    [Fact]
    public void BuyingIsRefusedWithoutEnoughVigorOrForAnUnknownId()
    {
        TestGame.Run(TestGame.Message(1200, ""));
        int vigor = Vigor;

        // Two purchases in one run: outfit 4, and 399, which is not one of the four listed
        // outfits. The replies come back in the order the messages were sent.
        List<JObject> sent = TestGame.Run(Outfit(1202, 4), Outfit(1202, 399));

        Assert.Equal(new[] { false, false }, sent.WithId(1202).Select(m => (bool)TestGame.Body(m)["Success"]));
        Assert.Equal(vigor, Vigor);
        JToken list = Answer(TestGame.Run(TestGame.Message(1200, "")), 1200)["currentList"];
        Assert.False((bool)list.First(c => (int)c["ClothingId"] == 4)["IsHas"]);
        // The refused unknown id is not added, so the list still has four outfits.
        Assert.Equal(4, ((JArray)list).Count);
    }

    [Fact]
    public void IntroClosesTheSceneWindowPlaysThenSends1301AndReopensIt()
    {
        // Right after 1300 the main panel is closed, touch is off and the effect_shoujibaozha_01
        // effect is in the scene.
        List<JObject> sent = TestGame.Run(TestGame.Message(1300, ""));
        Assert.DoesNotContain("SceneWindow/MainPanel/", Session.Show());
        Assert.False(CharacterConfig.CanTouch);
        Assert.NotNull(GameObject.Find("effect_shoujibaozha_01"));

        // After the 6 s effect the link_up behaviours play: 302 (with effect 1) then 303.
        sent.AddRange(TestGame.Run("wait 7"));
        Assert.Contains("你好，我是小艾!", Session.Show());
        Assert.NotNull(GameObject.Find("effect_aixin_01"));
        // At 7 s the behaviours are still playing, so the end message 1301 has not been sent yet.
        Assert.Empty(sent.WithId(1301));

        // After 11 s in all, the intro ends: 1301 is sent once, touch and AI are back on and the
        // main panel is open again.
        sent.AddRange(TestGame.Run("wait 4"));
        Assert.Single(sent.WithId(1301));
        Assert.True(CharacterConfig.CanTouch);
        Assert.True(CharacterConfig.CanAI);
        Assert.Contains("SceneWindow/MainPanel/", Session.Show());
    }

    [Fact]
    public void IntroThatCannotTakeThePetStillEndsWith1301()
    {
        TestGame.PlayIntro();
        // CanAI is saved here and restored in the finally block, because the other tests expect it
        // as it was.
        bool canAI = CharacterConfig.CanAI;
        CharacterConfig.CanAI = false;
        try
        {
            // No AI chain ends meanwhile and frees the pet.
            PlayerManager.RestActionState();
            PlayerDict.player.scenePathAI.StopAI();
            List<JObject> sent = TestGame.Run(TestGame.Message(1300, ""), "wait 5");
            // The pet is held at the intro's own priority when its behaviours would start.
            Assert.True(PlayerManager.SetState(ExcelData.Instance.Getlink_upData(1).logical_relationship_id));

            // Seven seconds after 1300 the intro has still ended once, with its flag cleared and
            // touch back on, even though the test held the pet.
            sent.AddRange(TestGame.Run("wait 2"));

            Assert.Single(sent.WithId(1301));
            Assert.False(CartoonManager.IsCartoon);
            Assert.True(CharacterConfig.CanTouch);
            Assert.Contains("SceneWindow/MainPanel/", Session.Show());
        }
        finally
        {
            CharacterConfig.CanAI = canAI;
        }
    }
}

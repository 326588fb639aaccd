/*
 * Tests small game helpers on scratch objects: finding and adding components, animator parameters,
 * avatar parts and the character pool. Every object a test creates is destroyed in its finally
 * block. Globals it changes, such as PlayerDict.player, are put back, so the shared game is left
 * as it was. xUnit builds a new instance of the class for each test, so the constructor makes sure
 * the game has booted before any test runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's small helpers (components, animator, avatar parts, character pool) on the shared game.
/// </summary>
public class HelperTests
{
    public HelperTests()
    {
        TestGame.Run(); // boots the shared game first
    }

    [Fact]
    public void ComponentHelpersFindWhatIsThereAndLeaveNamesAlone()
    {
        GameObject root = new GameObject("HelperRoot");
        try
        {
            GameObject node = new GameObject("Node");
            node.transform.SetParent(root.transform);
            GameObject leaf = new GameObject("Leaf");
            leaf.transform.SetParent(node.transform);
            Rigidbody own = node.AddComponent<Rigidbody>();
            Rigidbody below = leaf.AddComponent<Rigidbody>();

            // Searching from the root, FindAllInNode finds the node named "Node" and returns the
            // Rigidbodies on it and below it: the node's own first, then the leaf's.
            Assert.Equal(new List<Rigidbody> { own, below }, ComponentFinder.FindAllInNode<Rigidbody>(root.transform, "Node"));
            // A node name that is nowhere under the root gives an empty list, not null.
            Assert.Empty(ComponentFinder.FindAllInNode<Rigidbody>(root.transform, "NoSuchNode"));
            // "Leaf" is two levels below the root, and it is still found by its name alone.
            Assert.Same(below, BehaviourRef.GetComponent<Rigidbody>(root.transform, "Leaf"));

            // The component is added from its type name given as a string, and the object's name
            // is left unchanged.
            Assert.NotNull(ComponentRef.AddComponent(leaf, "MorphController"));
            Assert.Equal("Leaf", leaf.name);
        }
        finally
        {
            Object.DestroyImmediate(root);
        }
    }

    [Fact]
    public void AnAnimatorParameterTheControllerLacksIsIgnored()
    {
        GameObject go = new GameObject("HelperAnimator");
        try
        {
            Animator animator = go.AddComponent<Animator>();
            // There is no assertion: the test passes as long as setting a parameter the animator
            // lacks does not throw.
            AnimatorUtils.SetParameters(animator, new[] { new KeyValuePair<string, float>("NoSuchParameter", 1f) });
        }
        finally
        {
            Object.DestroyImmediate(go);
        }
    }

    [Fact]
    public void AppendedAvatarPartsAreAttachedToTheAvatar()
    {
        GameObject avatar = new GameObject("HelperAvatar");
        try
        {
            AvatarAgentFactory.AppendModel(avatar, "helper_hair");
            // The synchronous append leaves a child named after the model right away.
            Assert.NotNull(avatar.transform.Find("helper_hair"));

            bool called = false;
            // The async version is a coroutine, so it needs a running MonoBehaviour, here the
            // GameController singleton. The half-second wait lets it finish and call its callback.
            SingletonMono<GameController>.Instance().StartCoroutine(
                AvatarAgentFactory.AppendModelAsync(avatar, "helper_coat", () => called = true));
            TestGame.Run("wait 0.5");
            Assert.True(called);
            Assert.NotNull(avatar.transform.Find("helper_coat"));
        }
        finally
        {
            Object.DestroyImmediate(avatar);
        }
    }

    [Fact]
    public void WithoutALocalPlayerEveryMonsterIsDeleted()
    {
        Player player = PlayerDict.player;
        // Monster 9901 is created only to check that the pool deletes it.
        BaseCharacter monster = CharacterFactory.Create(CharacterType.Monster, 9901);
        try
        {
            // With no local player, DeleteAllExceptPlayer has no player to keep, so the monster
            // must go too.
            PlayerDict.player = null;
            CharacterPool.DeleteAllExceptPlayer();
        }
        finally
        {
            // The player is restored before the assertion, so even a failure leaves the shared
            // game with its player.
            PlayerDict.player = player;
            Object.DestroyImmediate(monster.gameObject);
        }
        Assert.Null(CharacterPool.Find(9901));
    }
}

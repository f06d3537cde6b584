/*
 * Drives the star map through clicks: a group node opens its members, a member opens its
 * categories, and a category switches the game context. xUnit builds the class anew for each test,
 * so each test gets a fresh StarMapScene. OpenMap runs frames on both sides of the context change
 * before it returns the group node.
 */
using UnityEngine;
using Xunit;

public class StarMapTests : GameTest
{
    readonly StarMapScene mScene;

    public StarMapTests()
    {
        mScene = new StarMapScene();
    }

    StarMapGroupNode OpenMap()
    {
        Player.RunFrames(3);
        GameContextManager.Get.ChangeContext(GameContextId.StarMap);
        Player.RunFrames(3);
        return mScene.Manager.CurrentStarMap.StarMapNodes["Cytera Princess"];
    }

    [Fact]
    public void TheGroupOpensAndClosesItsMembersAndAMembersRealmIsEntered()
    {
        StarMapGroupNode group = OpenMap();
        Assert.Equal(3, group.MemberNodes.Count);
        Assert.All(group.MemberNodes, m => Assert.False(m.StarObject.activeSelf));

        Gesture.Click(group.StarObject);
        foreach (StarMapMemberNode member in group.MemberNodes)
        {
            Assert.True(member.StarObject.activeSelf);
            Assert.Equal(4, member.CategoryNodes.Count);
            // Each member lies 150 units from its group, checked to two decimal places.
            Assert.Equal(150f, Vector3.Distance(group.Position, member.Position), 2);
        }

        StarMapMemberNode belle = group.MemberNodes[0];
        Gesture.Click(belle.StarObject);
        // activeInHierarchy holds only when the category and all of its parents are active.
        Player.RunFrames(40);
        Assert.All(belle.CategoryNodes, c => Assert.True(c.StarObject.activeInHierarchy));

        // Clicking the open group again closes its members and their categories together.
        Gesture.Click(group.StarObject);
        Player.RunFrames(40);
        Assert.All(group.MemberNodes, m => Assert.False(m.StarObject.activeSelf));
        Assert.All(belle.CategoryNodes, c => Assert.False(c.StarObject.activeSelf));

        // Reopening takes three clicks: the group, the member, then the member's realm category.
        Gesture.Click(group.StarObject);
        Gesture.Click(belle.StarObject);
        Gesture.Click(belle.CategoryNodes.Find(c => c.NodeType == NodeType.Realm).StarObject);
        Player.RunFrame();
        Assert.Equal(GameContextId.Realm, GameContextManager.Get.CurrentContextId);
        Assert.Equal(RealmID.Belle, RealmManager.Get.CurrentRealm);

        // The stars still moving when the map unloaded are dropped once it runs again.
        var anims = (System.Collections.IList)typeof(StarMapAnimator).GetField("mAnims", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        // The list read above is StarMapAnimator's private static field, so it outlives the map
        // scene and still holds entries after the context has changed.
        Assert.NotEmpty(anims);
        GameContextManager.Get.ChangeContext(GameContextId.StarMap);
        Player.RunFrames(40);
        Assert.Empty(anims);
    }

    [Fact]
    public void BioMarketingAndStorybookCategoriesEnterTheirContexts()
    {
        OpenMap();
        // Marketing enters the same context as Bio.
        foreach (var (type, context) in new[] { (NodeType.Bio, GameContextId.StarMapBio), (NodeType.Marketing, GameContextId.StarMapBio), (NodeType.Storybook, GameContextId.Storybook) })
        {
            // Each return to the map loads its scene anew.
            StarMapMemberNode member = mScene.Manager.CurrentStarMap.StarMapNodes["Cytera Princess"].MemberNodes[1];
            // The group is opened through the member's Parent, so it follows the member that was
            // just looked up.
            Gesture.Click(member.Parent.StarObject);
            Gesture.Click(member.StarObject);
            Gesture.Click(member.CategoryNodes.Find(c => c.NodeType == type).StarObject);
            Player.RunFrame();
            Assert.Equal(context, GameContextManager.Get.CurrentContextId);
            GameContextManager.Get.GoToPreviousContext();
            Player.RunFrames(2);
        }
    }
}

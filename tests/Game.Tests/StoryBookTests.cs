/*
 * Opens the storybook for a realm with a set number of unlocked chapters. It checks how the book
 * builds its pages and which paper it reaches from the contents, from swipes, from hotspot zooms
 * and with the bookmark open. It also checks how the return action steps back, first to the
 * contents and then out of the book. Each test builds a fresh StoryBookScene, and most actions are
 * followed by 40 frames so that turns and camera moves finish before the asserts. Gesture holds
 * the shared input: clicks sent through the event system, and swipes and taps made by pressing,
 * moving and releasing the faked mouse.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class StoryBookTests : GameTest
{
    readonly StoryBookScene mScene;

    public StoryBookTests()
    {
        mScene = new StoryBookScene();
    }

    BookPro Book => mScene.Book;

    /// <summary>
    /// The chapter count goes into the save data before the context change, so the book built on
    /// entering sees it.
    /// </summary>
    void OpenBook(RealmID realm, int chaptersUnlocked)
    {
        Player.RunFrames(3);
        UserSaveDataManager.Get.UserSaveData.StoryBookProgress.ChaptersUnlocked[realm] = chaptersUnlocked;
        RealmManager.Get.CurrentRealm = realm;
        GameContextManager.Get.ChangeContext(GameContextId.Storybook);
        Player.RunFrames(3);
    }

    /// <summary>
    /// Inactive texts are searched too, so hidden page text can still be read.
    /// </summary>
    static string PageText(GameObject page) => page.GetComponentInChildren<Text>(true).text;

    static string PageArt(GameObject page) => page.transform.GetChild(0).GetComponent<Image>().sprite.name;

    [Fact]
    public void TheRealmsBookIsBuiltAndTurnsFromItsContentsWithinTheUnlockedChapters()
    {
        OpenBook(RealmID.Belle, 1);
        Assert.Equal(13, Book.Pages.Count);
        Assert.StartsWith("Once upon a time", PageText(Book.Pages[1].Back));
        Assert.Equal("Page01", PageArt(Book.Pages[2].Front));

        Gesture.Click(mScene.Chapters[0]);
        Player.RunFrames(40);
        // Six swipes from paper 2 would reach paper 8, but the book stops at 7, so at least the
        // last swipe does not turn.
        Assert.Equal(2, Book.CurrentPaper);

        for (int i = 0; i < 6; i++)
        {
            Gesture.SwipeLeft();
            Player.RunFrames(40);
        }
        // The chapter ends on paper 6; the next spread offers to continue and nothing lies beyond.
        Assert.Equal(7, Book.CurrentPaper);
        Assert.True(mScene.ContinueText.activeSelf);
        Assert.Equal("Belle_EndPage", PageArt(Book.Pages[7].Front));

        // The first return goes back to the contents on paper 1 and stays in the storybook; only
        // the second one leaves for realm select.
        mScene.Manager.OnClickReturnToRealmSelect();
        Player.RunFrames(40);
        Assert.Equal(1, Book.CurrentPaper);
        Assert.Equal(GameContextId.Storybook, GameContextManager.Get.CurrentContextId);

        mScene.Manager.OnClickReturnToRealmSelect();
        Player.RunFrame();
        Assert.Equal(GameContextId.RealmSelect, GameContextManager.Get.CurrentContextId);
    }

    [Fact]
    public void TheHubsBookPointOpensBellesBook()
    {
        OpenBook(RealmID.Hub, 1);
        // Opened with the hub as the current realm, the current realm becomes Belle and that book
        // is built.
        Assert.Equal(RealmID.Belle, RealmManager.Get.CurrentRealm);
        Assert.StartsWith("Once upon a time", PageText(Book.Pages[1].Back));
    }

    [Fact]
    public void AFullyUnlockedBookReachesItsLastPageAndItsEnd()
    {
        OpenBook(RealmID.Belle, 2);
        Gesture.Click(mScene.Chapters[1]);
        Player.RunFrames(40);
        Assert.Equal(7, Book.CurrentPaper);

        // Five swipes from paper 7 would reach 12, but the book stops at its last paper, 11.
        for (int i = 0; i < 5; i++)
        {
            Gesture.SwipeLeft();
            Player.RunFrames(40);
        }
        Assert.Equal(11, Book.CurrentPaper);
        Assert.StartsWith("And everyone", PageText(Book.Pages[11].Front));
        Assert.True(mScene.EndText.activeSelf);
    }

    [Fact]
    public void AHotspotTapZoomsToItAfterATurnAndTheNextTapZoomsBack()
    {
        OpenBook(RealmID.Belle, 1);
        // Disabled and enabled again, the manager still takes swipes and taps.
        mScene.Manager.gameObject.SetActive(false);
        mScene.Manager.gameObject.SetActive(true);
        Gesture.SwipeLeft();
        Player.RunFrames(40);
        Assert.Equal(2, Book.CurrentPaper);

        Gesture.Click(mScene.RightHotSpot);
        Player.RunFrames(70);
        // After 70 frames the zoom has finished: the field of view drops from 60 to 45, the camera
        // sits at (3, -1, -10) and the other hotspot is hidden.
        Assert.Equal(45f, mScene.Camera.fieldOfView, 3);
        Assert.Equal(new Vector3(3f, -1f, -10f), mScene.Camera.transform.position);
        Assert.False(mScene.LeftHotSpot.activeSelf);

        // Zoomed in, the book does not turn.
        Gesture.SwipeLeft();
        Player.RunFrames(40);
        Assert.Equal(2, Book.CurrentPaper);

        // A tap anywhere, here at (500, 500), zooms back to field of view 60 at (0, 0, -10) and
        // shows the hotspot again.
        Gesture.Tap(new Vector2(500, 500));
        Player.RunFrames(70);
        Assert.Equal(60f, mScene.Camera.fieldOfView, 3);
        Assert.Equal(new Vector3(0f, 0f, -10f), mScene.Camera.transform.position);
        Assert.True(mScene.RightHotSpot.activeSelf);
    }

    [Fact]
    public void WhileTheBookmarkIsOpenTheBookNeitherTurnsNorZoomsAndBackClosesIt()
    {
        // With no chapter unlocked, the spread after the contents offers to continue.
        OpenBook(RealmID.Belle, 0);
        Gesture.Click(mScene.Chapters[0]);
        Player.RunFrames(40);
        Assert.Equal("Belle_EndPage", PageArt(Book.Pages[2].Front));

        Gesture.Click(mScene.BookMark.gameObject);
        Assert.Equal(StoryBookBookmarkButton.BookmarkState.Open, mScene.BookMark.State);
        Gesture.SwipeLeft();
        Gesture.Click(mScene.RightHotSpot);
        // The swipe and the hotspot click both come while the bookmark is open, so paper 2 and
        // field of view 60 are unchanged after 40 frames.
        Player.RunFrames(40);
        Assert.Equal(2, Book.CurrentPaper);
        Assert.Equal(60f, mScene.Camera.fieldOfView, 3);

        // The return first closes the bookmark and goes back to the contents on paper 1.
        mScene.Manager.OnClickReturnToRealmSelect();
        Player.RunFrames(40);
        Assert.Equal(StoryBookBookmarkButton.BookmarkState.Closed, mScene.BookMark.State);
        Assert.Equal(1, Book.CurrentPaper);
    }
}

// The host's input: taps on UI through the event system, swipes and taps through the pointer;
// the objects of a pop-up by path.
static class Gesture
{
    /// <summary>
    /// The event has no position, and whether anything handled it is not checked.
    /// </summary>
    public static void Click(GameObject target) =>
        ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

    /// <summary>
    /// The press lands in one frame and the move and release in the next, so a swipe spans exactly
    /// two frames; a tap is the same with no movement.
    /// </summary>
    public static void Swipe(Vector2 from, Vector2 to)
    {
        Input.mousePosition = from;
        Input.SetMouseButton(0, true);
        Player.RunFrame();
        Input.mousePosition = to;
        Input.SetMouseButton(0, false);
        Player.RunFrame();
    }

    public static void Tap(Vector2 at) => Swipe(at, at);

    public static void SwipeLeft() => Swipe(new Vector2(900, 500), new Vector2(300, 500));

    public static void SwipeRight() => Swipe(new Vector2(300, 500), new Vector2(900, 500));

    // The object at a path of names below the root.
    public static GameObject Child(Component root, string path)
    {
        // Each name is matched against direct children only, and the first match wins; the assert
        // fails when no child at that level has the name.
        Transform found = root.transform;
        foreach (string name in path.Split('/'))
        {
            Transform parent = found;
            foreach (Transform child in parent) if (child.name == name) { found = child; break; }
            Assert.NotSame(parent, found);
        }
        return found.gameObject;
    }
}

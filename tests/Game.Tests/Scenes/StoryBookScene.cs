/*
 * Builds the story book under an inactive root when its scene loads and hands its parts to the
 * manager by field name. It creates three papers, a camera, two hotspots, the bookmark, the
 * continue and end texts, and an inactive Templates object that holds the text, image and
 * tap-animation templates. The chapter buttons call SkipToPage, and the book's flips are routed to
 * the manager. Nothing runs until the root is activated at the end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part of the "StoryBook" scene: built when it loads, as the scene holds it. The book
// opens on its contents (paper 1: the cover's back and the contents page with a button per
// chapter) before the first story paper; the manager has its camera, a hotspot on each page, the
// bookmark and the templates it copies; the book's OnFlip calls the manager's OnPageFlipped.
public class StoryBookScene
{
    public BookPro Book;
    public StoryBookManager Manager;
    public Camera Camera;
    public GameObject LeftHotSpot, RightHotSpot, ContinueText, EndText;
    public StoryBookBookmarkButton BookMark;
    public List<GameObject> Chapters = new List<GameObject>();

    public StoryBookScene()
    {
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "StoryBook") Build(); };
    }

    void Build()
    {
        var root = new GameObject("StoryBook");
        root.SetActive(false);
        // Templates keeps its own inactive flag when the root is activated, so the templates never
        // show or wake on their own.
        GameObject templates = Ui(root, "Templates");
        templates.SetActive(false);

        Book = Ui(root, "Book").AddComponent<BookPro>();
        Book.LeftPageTransform = Ui(Book.gameObject, "LeftPage").GetComponent<RectTransform>();
        Book.RightPageTransform = Ui(Book.gameObject, "RightPage").GetComponent<RectTransform>();
        for (int i = 0; i < 3; i++)
        {
            Book.Pages.Add(new Paper { Front = Page(Book.gameObject, "Page " + i + " Front"), Back = Page(Book.gameObject, "Page " + i + " Back") });
        }
        Page(Book.Pages[0].Back, "ContentsLeft");
        GameObject contents = Page(Book.Pages[1].Front, "Contents");
        Book.StartFlippingPaper = 1;
        // Flipping is limited to papers 1 and 2; paper 0 lies outside that range.
        Book.EndFlippingPaper = 2;
        Book.CurrentPaper = 1;
        AutoFlip autoFlip = Book.gameObject.AddComponent<AutoFlip>();
        autoFlip.ControledBook = Book;

        Camera = new GameObject("Camera").AddComponent<Camera>();
        Camera.transform.SetParent(root.transform, false);
        // At z −10, looking along +z, the camera faces the book at the origin, and the hotspots at
        // z 0 are in its view.
        Camera.transform.position = new Vector3(0f, 0f, -10f);
        Camera.fieldOfView = 60f;

        LeftHotSpot = Ui(root, "LeftHotSpot", typeof(Button));
        // The left hotspot sits up and to the left at (−3, 1), and the right one down and to the
        // right at (3, −1), in world units.
        LeftHotSpot.transform.position = new Vector3(-3f, 1f, 0f);
        RightHotSpot = Ui(root, "RightHotSpot", typeof(Button));
        RightHotSpot.transform.position = new Vector3(3f, -1f, 0f);

        GameObject bookmark = Ui(root, "Bookmark");
        BookMark = bookmark.AddComponent<StoryBookBookmarkButton>();
        BootScene.SetField(BookMark, "_Button", bookmark.AddComponent<Button>());
        BootScene.SetField(BookMark, "_Panel", Ui(bookmark, "Panel"));

        ContinueText = Ui(root, "ContinueText");
        EndText = Ui(root, "EndText");
        EndText.SetActive(false);

        GameObject text = Ui(templates, "StoryBookText", typeof(Text));

        GameObject manager = Ui(root, "StoryBookManager");
        Manager = manager.AddComponent<StoryBookManager>();
        Manager.StoryBookAudio = manager.AddComponent<StoryBookAudio>();
        Manager.BookMark = BookMark;
        // The ease curve is linear from 0 to 1, and each hotspot list holds a single spot.
        var fields = new Dictionary<string, object>
        {
            { "_Book", Book }, { "_AutoFlip", autoFlip }, { "_Camera", Camera },
            { "_CameraEaseCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)) },
            { "_TextPrefab", text }, { "_RightPageImagePrefab", Page(templates, "RightPageImage") },
            { "_LeftPageImagePrefab", Page(templates, "LeftPageImage") }, { "_TapAnimPrefab", Ui(templates, "TapAnim") },
            { "_LeftHotSpots", new List<GameObject> { LeftHotSpot } }, { "_RightHotSpots", new List<GameObject> { RightHotSpot } },
            { "_ContinueText", ContinueText }, { "_EndText", EndText },
        };
        foreach (var field in fields) BootScene.SetField(Manager, field.Key, field.Value);

        // The contents page's chapter buttons open the first spread of their chapter.
        foreach (int paper in new[] { 2, 7 })
        {
            // The buttons are named Chapter0 and Chapter1 from the list's count. foreach gives
            // each pass its own paper variable, so the lambdas keep 2 and 7 without a copy.
            GameObject chapter = Ui(contents, "Chapter" + Chapters.Count, typeof(Button));
            chapter.GetComponent<Button>().onClick.AddListener(() => Manager.SkipToPage(paper));
            Chapters.Add(chapter);
        }
        Book.OnFlip.AddListener(Manager.OnPageFlipped);

        root.SetActive(true);
    }

    static GameObject Ui(GameObject parent, string name, System.Type component = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        // When a type is given, only that component is added, in place of the RectTransform.
        go.AddComponent(component ?? typeof(RectTransform));
        return go;
    }

    /// <summary>
    /// Pages and image templates carry an Image.
    /// </summary>
    static GameObject Page(GameObject parent, string name) => Ui(parent, name, typeof(Image));
}

/*
 * Builds the realm-selection book when its scene loads and hands its parts to the manager by field
 * name before the root is activated. The book gets six papers, a RealmSelectPage with Try, Buy,
 * Play and Read buttons for each entry of cRealms, and the navigation buttons wired to the
 * manager. The same page objects go to the manager as a list in cRealms order and stay reachable
 * by realm through Pages.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part of the "RealmSelect" scene, built when it loads: a realm page with its buttons on
// each of papers 2 to 5 (in the order the manager's analytics name), the arrows and return buttons.
public class RealmSelectScene
{
    /// <summary>
    /// A realm's position in this array picks its paper: index 0 goes on paper 2 and index 3 on
    /// paper 5.
    /// </summary>
    public static readonly RealmID[] cRealms = { RealmID.Belle, RealmID.Frozen, RealmID.Incredibles, RealmID.WreckItRalph };

    public BookPro Book;
    public RealmSelectManager Manager;
    public GameObject Previous, Next, ReturnToHub, ReturnToRealm;
    public Dictionary<RealmID, RealmSelectPage> Pages = new Dictionary<RealmID, RealmSelectPage>();

    public RealmSelectScene()
    {
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "RealmSelect") Build(); };
    }

    void Build()
    {
        var root = new GameObject("RealmSelect");
        root.SetActive(false);

        Book = Ui(root, "Book").AddComponent<BookPro>();
        for (int i = 0; i < 6; i++)
        {
            Book.Pages.Add(new Paper { Front = Ui(Book.gameObject, "Page " + i + " Front"), Back = Ui(Book.gameObject, "Page " + i + " Back") });
        }
        // Papers 0 and 1 lie outside the flipping range. A fifth realm would read Book.Pages[6]
        // and throw, since only six papers are created.
        Book.StartFlippingPaper = 2;
        Book.EndFlippingPaper = 5;
        AutoFlip autoFlip = Book.gameObject.AddComponent<AutoFlip>();
        autoFlip.ControledBook = Book;

        GameObject manager = Ui(root, "RealmSelectManager");
        Manager = manager.AddComponent<RealmSelectManager>();
        Manager.StoryBookAudio = manager.AddComponent<StoryBookAudio>();

        var pages = new List<RealmSelectPage>();
        for (int i = 0; i < cRealms.Length; i++)
        {
            RealmSelectPage page = Ui(Book.Pages[i + 2].Front, cRealms[i] + "Page").AddComponent<RealmSelectPage>();
            page.RealmID = cRealms[i];
            // A UnityEvent runs its listeners in the order they were added, so Try reports
            // analytics before OnClickPlay runs.
            BootScene.SetField(page, "_TryButton", Button(page.gameObject, "Try", page.OnClickTryAnalytics, page.OnClickPlay));
            BootScene.SetField(page, "_BuyButton", Button(page.gameObject, "Buy", page.OnClickBuy));
            BootScene.SetField(page, "_PlayButton", Button(page.gameObject, "Play", page.OnClickPlay));
            // Only the Read button gets an Image.
            GameObject read = Button(page.gameObject, "Read", page.OnClickRead);
            read.AddComponent<Image>();
            BootScene.SetField(page, "_ReadButton", read);
            pages.Add(page);
            // A realm repeated in cRealms would replace its dictionary entry here but still appear
            // twice in the list.
            Pages[cRealms[i]] = page;
        }

        Previous = Button(root, "Previous", Manager.OnClickPrevButton);
        Next = Button(root, "Next", Manager.OnClickNextButton);
        ReturnToHub = Button(root, "ReturnToHub", Manager.OnClickReturnToHub);
        ReturnToRealm = Button(root, "ReturnToRealm", Manager.OnClickReturnToPrevRealm);

        var fields = new Dictionary<string, object>
        {
            { "_PageRoot", Book.transform }, { "_Book", Book }, { "_AutoFlip", autoFlip }, { "_PreviousButton", Previous },
            { "_NextButton", Next }, { "_Pages", pages }, { "_MinSwipeMagnitude", 100f }, { "_Speed", 2f },
        };
        foreach (var field in fields) BootScene.SetField(Manager, field.Key, field.Value);

        root.SetActive(true);
    }

    static GameObject Ui(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.AddComponent<RectTransform>();
        return go;
    }

    /// <summary>
    /// With no actions given, the button gets no listener.
    /// </summary>
    static GameObject Button(GameObject parent, string name, params UnityEngine.Events.UnityAction[] onClick)
    {
        GameObject go = Ui(parent, name);
        Button button = go.AddComponent<Button>();
        foreach (var call in onClick) button.onClick.AddListener(call);
        return go;
    }
}

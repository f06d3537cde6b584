/*
 * Builds the parents' corner when its scene loads and keeps its controls public so a test can
 * drive them. Each section is a child named after its component type, and its controls are
 * children of that section. Those controls forward their events to the section's methods and are
 * also handed to the section by field name. The root stays inactive until every section is wired.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The "ParentsCorner" scene's objects, built when it loads: the sections under their UI handler,
// each control wired to its section's handler as the scene wires it, and the back button.
public sealed class ParentsCornerScene
{
    public readonly Toggle[] GameLengths = new Toggle[4];
    public Toggle Photo;
    public InputField EmailInput;
    public Text InvalidEmail, EmailRegistered;
    public Button Info, RateYes, RateNo, Credits, Restore, Back;

    public ParentsCornerScene()
    {
        SceneParts.OnLoad("ParentsCorner", Build);
    }

    // Types the text and ends the edit, as the keyboard does.
    public void TypeEmail(string text)
    {
        // Setting InputField.text raises onValueChanged, so the section's input-changed handler
        // runs before the submit below.
        EmailInput.text = text;
        EmailInput.onEndEdit.Invoke(EmailInput.text);
    }

    void Build()
    {
        var root = new GameObject("ParentsCornerUI");
        root.SetActive(false);
        root.AddComponent<ParentsCornerUIHandler>();

        var lengths = Section<ParentsCornerGameLengths>(root);
        var group = lengths.gameObject.AddComponent<ToggleGroup>();
        // This array is indexed alongside the toggles: Length1 calls OnToggle01, and so on up to
        // Length4 with OnToggle04.
        UnityAction[] handlers = { lengths.OnToggle01, lengths.OnToggle02, lengths.OnToggle03, lengths.OnToggle04 };
        for (int i = 0; i < 4; i++)
        {
            Toggle toggle = GameLengths[i] = Control<Toggle>(lengths.gameObject, "Length" + (i + 1));
            // Only Length4 starts on, and it is set without notifying so no handler runs during
            // the build. It is already on before joining the group, so the group starts with
            // exactly one toggle on.
            toggle.SetIsOnWithoutNotify(i == 3);
            toggle.group = group;
            BootScene.SetField(lengths, "mToggle0" + (i + 1), toggle);
            // The handler is read out on each pass. A lambda reading handlers[i] would see i at 4
            // after the loop and throw.
            UnityAction handler = handlers[i];
            toggle.onValueChanged.AddListener(_ => handler());
        }

        var email = Section<ParentsCornerEmailNotfications>(root);
        Toggle notifications = Control<Toggle>(email.gameObject, "Notifications");
        notifications.onValueChanged.AddListener(_ => email.OnClickNotificationToggle());
        EmailInput = Control<InputField>(email.gameObject, "EmailAddress");
        EmailInput.onValueChanged.AddListener(_ => email.OnEmailAddressInputChanged());
        EmailInput.onEndEdit.AddListener(_ => email.OnEmailAddressSubmit());
        // Each message Text sits inside its own panel object rather than directly under the
        // section.
        InvalidEmail = Control<Text>(SceneParts.Child(email.gameObject, "InvalidPanel"), "Invalid");
        EmailRegistered = Control<Text>(SceneParts.Child(email.gameObject, "RegisteredPanel"), "Registered");
        BootScene.SetField(email, "_NotificationToggle", notifications);
        BootScene.SetField(email, "_EmailAddressInput", EmailInput);
        BootScene.SetField(email, "_InvalidEmailMessage", InvalidEmail);
        BootScene.SetField(email, "_EmailRegisterdTextMessage", EmailRegistered);

        // The Info, Credits and Restore buttons hang off the root, while their sections are
        // separate children. Only the rate buttons live inside their section.
        Info = SceneParts.Button(root, "Info", Section<ParentsCornerParentsInfo>(root).OnClickParentsInfo);
        var rate = Section<ParentsCornerRatetheGame>(root);
        RateYes = SceneParts.Button(rate.gameObject, "Yes", rate.OnPressYes);
        RateNo = SceneParts.Button(rate.gameObject, "No", rate.OnPressNo);
        Credits = SceneParts.Button(root, "Credits", Section<ParentsCornerCredits>(root).OnClickCredits);
        Restore = SceneParts.Button(root, "Restore", Section<ParentsCornerRestorePurchase>(root).RestorePurchase);

        var permissions = Section<ParentsCornerUIPermissionsSection>(root);
        Photo = Control<Toggle>(permissions.gameObject, "Photo");
        Photo.onValueChanged.AddListener(_ => permissions.OnClickAllowPhotoStorageAccessToggle());
        BootScene.SetField(permissions, "_PhotoToggle", Photo);

        Back = Control<Button>(root, "Back");
        Back.onClick.AddListener(Back.gameObject.AddComponent<ParentsCornerBackButton>().OnClickBack);

        root.SetActive(true);
    }

    /// <summary>
    /// Every call adds a new child, so asking for the same type twice gives two sections with the
    /// same name.
    /// </summary>
    static T Section<T>(GameObject root) where T : Component => SceneParts.Child(root, typeof(T).Name).AddComponent<T>();

    static T Control<T>(GameObject parent, string name) where T : Component => SceneParts.Child(parent, name).AddComponent<T>();
}

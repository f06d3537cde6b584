/*
 * Builds the developer scene's two dropdowns and three buttons under one inactive root when the
 * scene loads. Because the root is activated last, DevSceneHandler and DevSceneActivities wake
 * with their dropdown fields already set.
 */
using UnityEngine;
using UnityEngine.UI;

// The "DevScene" scene's objects, built when it loads: the activity and realm dropdowns, the submit
// button and the realm unlock buttons.
public class DevSceneScene
{
    public Dropdown Activities, Realms;
    public Button Submit, UnlockBelle, UnlockFrozen;

    public DevSceneScene()
    {
        // The public fields stay null until the DevScene scene loads and this callback runs.
        SceneParts.OnLoad("DevScene", () =>
        {
            var root = new GameObject("DevScene");
            root.SetActive(false);
            DevSceneHandler handler = root.AddComponent<DevSceneHandler>();
            DevSceneActivities activities = root.AddComponent<DevSceneActivities>();
            Activities = SceneParts.Child(root, "ActivityDropdown").AddComponent<Dropdown>();
            Realms = SceneParts.Child(root, "RealmDropdown").AddComponent<Dropdown>();
            BootScene.SetField(activities, "_ActivityDropdown", Activities);
            BootScene.SetField(activities, "_RealmDropdown", Realms);
            // Submit goes to DevSceneActivities, and both unlock buttons go to DevSceneHandler on
            // the same root.
            Submit = SceneParts.Button(root, "Submit", activities.OnClickSubmit);
            UnlockBelle = SceneParts.Button(root, "UnlockBelle", handler.OnClickUnlockBelle);
            UnlockFrozen = SceneParts.Button(root, "UnlockFrozen", handler.OnClickUnlockFrozen);
            root.SetActive(true);
        });
    }
}

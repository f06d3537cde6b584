using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The "FrontEnd" scene's objects (the title), built when it loads: its handler, the title's
// parents' corner button and the player character.
public sealed class FrontEndScene
{
    public Button ParentsCornerButton;

    public FrontEndScene()
    {
        SceneParts.OnLoad("FrontEnd", () =>
        {
            var root = new GameObject("FrontEnd");
            root.SetActive(false);
            FrontEndHandler handler = root.AddComponent<FrontEndHandler>();
            ParentsCornerButton = SceneParts.Button(root, "ParentsCornerButton", handler.OnClickParentsCorner);
            BootScene.SetField(handler, "_FrontEndUI", new List<GameObject> { ParentsCornerButton.gameObject });
            BootScene.SetField(handler, "_HudUI", new List<GameObject>());
            BootScene.SetField(handler, "_MoveHandler", Ui.BuildPlayerCharacter());
            root.SetActive(true);
        });
    }
}

using UnityEngine.UI;

// The "FrontEnd" scene's objects: the hub world with its title, as the "Hub" scene holds it.
public sealed class FrontEndScene : HubScene
{
    public Button ParentsCornerButton => ParentsCorner;

    public FrontEndScene() : base("FrontEnd") { }
}

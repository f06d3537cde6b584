using UnityEngine;
using UnityEngine.UI;

// The "Library" scene's objects, built when it loads: the library handler and its story button.
public class LibraryScene
{
    public Button Story;

    public LibraryScene()
    {
        SceneParts.OnLoad("Library", () =>
        {
            LibraryHandler library = new GameObject("Library").AddComponent<LibraryHandler>();
            Story = SceneParts.Button(library.gameObject, "Story", library.OnClickStory);
        });
    }
}

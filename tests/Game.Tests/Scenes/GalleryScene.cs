using UnityEngine;
using UnityEngine.UI;

// The "Gallery" scene's objects, built when it loads: the gallery handler and its colouring button.
public class GalleryScene
{
    public Button Coloring;

    public GalleryScene()
    {
        SceneParts.OnLoad("Gallery", () =>
        {
            GalleryHandler gallery = new GameObject("Gallery").AddComponent<GalleryHandler>();
            Coloring = SceneParts.Button(gallery.gameObject, "Coloring", gallery.OnClickColoringActivity);
        });
    }
}

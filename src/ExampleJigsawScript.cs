/*
 * Debug menu for the jigsaw. Each button passes one of three prefabs, together with the same
 * background texture, to JigsawPuzzleController.SetUpPuzzle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleJigsawScript : MonoBehaviour
{
    [SerializeField] private GameObject _ExampleJigsawPrefabEasy;
    [SerializeField] private GameObject _ExampleJigsawPrefabMedium;
    [SerializeField] private GameObject _ExampleJigsawPrefabHard;
    [SerializeField] private Texture _ExampleBackgroundImage;

    public Difficulty Difficulty;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickEasy()
    {
        JigsawPuzzleController.Get.SetUpPuzzle(_ExampleJigsawPrefabEasy, _ExampleBackgroundImage);
        // After set-up, child 0 of this object is deactivated; the same step follows each of the
        // three buttons.
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void OnClickMedium()
    {
        JigsawPuzzleController.Get.SetUpPuzzle(_ExampleJigsawPrefabMedium, _ExampleBackgroundImage);
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void OnClickHard()
    {
        JigsawPuzzleController.Get.SetUpPuzzle(_ExampleJigsawPrefabHard, _ExampleBackgroundImage);
        transform.GetChild(0).gameObject.SetActive(false);
    }
}

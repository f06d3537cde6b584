/*
 * Leaf star map node that starts hidden, slides out along its rotated up direction when opened and
 * back when closed. On click it switches the game context according to its NodeType. Moves run for
 * 0.5 s through StarMapAnimator, and Close hides the node and resets its position only once its
 * animation has ended.
 */
using UnityEngine;

public class StarMapCategoryNode : StarMapNodeBase
{
    public override void Initialise()
    {
        base.Initialise();
        // Hidden until its member node's Open reveals it.
        Enable(false);
        Button.onClick.AddListener(OnClick);
    }

    protected override void OnClick()
    {
        // NotDefined nodes ignore clicks entirely, without logging.
        if(NodeType == NodeType.NotDefined)
        {
            return;
        }
        
        if(CalletorSingleton<GameContextManager>.Get != null)
        {
            switch (NodeType)
            {
                case NodeType.Realm:
                    // The current realm is assigned before ChangeContext, so it is already set
                    // when the context switches.
                    CalletorSingleton<RealmManager>.Get.CurrentRealm = Realm;
                    CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.Realm);
                    break;
                case NodeType.Bio:
                    CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.StarMapBio);
                    break;
                case NodeType.Marketing:
                    CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.StarMapMarketing);
                    break;
                case NodeType.Storybook:
                    CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.Storybook);
                    break;
                default:
                    break;
            }
        }

        // Logged even when no GameContextManager exists and nothing changed.
        Debug.Log("Go to " + Parent.Text + " " + NodeType + " from Star Map");
    }

    public override void Close()
    {
        // The slide length is Size × 0.2 × canvas scale, e.g. Size 100 at scale 0.5 moves 10 units
        // back along the node's up. It starts from wherever the node currently is, so a Close
        // during an Open starts mid-way.
        StarMapAnimator.AddStarMapAnimation(StarObject.GetComponent<RectTransform>(), StarObject.transform.localPosition, StarObject.transform.localPosition + -RotationTransform.up * Size * 0.2f * StarObject.GetComponentInParent<Canvas>().transform.localScale.x, 0.5f, OnCloseAnimEnd);
    }

    public override void Open()
    {
        Enable(true);
        // Enabled first so the node is visible while it slides out.
        StarMapAnimator.AddStarMapAnimation(StarObject.GetComponent<RectTransform>(), StarObject.transform.localPosition, StarObject.transform.localPosition + RotationTransform.up * Size * 0.2f * StarObject.GetComponentInParent<Canvas>().transform.localScale.x, 0.5f);
    }

    private void OnCloseAnimEnd()
    {
        Enable(false);
        ResetPosition();
    }

    /// <summary>
    /// Places the node back at 0.75 × parent Size × canvas scale along its own up from the parent,
    /// the same distance the group layout uses; e.g. parent Size 80 at scale 1 gives 60 units.
    /// </summary>
    private void ResetPosition()
    {
        SetPosition(new Vector3(0f, 0f, 0f));

        Vector3 parentPosition = StarObject.transform.parent.position;
        float parentSize = Parent.Size;
        float lengthBetweenParent = parentSize * 0.75f * StarObject.GetComponentInParent<Canvas>().transform.localScale.x;
        Vector3 position = parentPosition + RotationTransform.up * lengthBetweenParent;
        SetPosition(position);
    }
}

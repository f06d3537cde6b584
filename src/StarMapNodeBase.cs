using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A star of the star map: the data (its label, scale, kind, realm and parent star) and, once
/// StarMapManager has made it, the star object it drives. A tap on the star runs OnClick.
/// </summary>
public abstract class StarMapNodeBase
{
    public string Text;
    public Vector2 Scale = Vector2.one;
    public NodeType NodeType;
    public RealmID Realm;
    public StarMapNodeBase Parent;

    public GameObject StarObject { get; set; }
    public Button Button { get; private set; }

    /// <summary>
    /// The star's transform; its up is the direction its children spread out from.
    /// </summary>
    public Transform RotationTransform => StarObject.transform;

    public Vector3 Position => StarObject.transform.position;

    /// <summary>
    /// The star's width on its canvas, with its scale.
    /// </summary>
    public float Size => StarObject.GetComponent<RectTransform>().sizeDelta.x * Scale.x;

    public virtual void Initialise()
    {
        StarObject.name = Text;
        StarObject.transform.localScale = new Vector3(Scale.x, Scale.y, 1f);
        Button = StarObject.GetComponent<Button>();

        UnityEngine.UI.Text label = StarObject.GetComponentInChildren<UnityEngine.UI.Text>(true);
        if (label != null)
        {
            label.text = Text;
        }
    }

    public void Enable(bool enable)
    {
        StarObject.SetActive(enable);
    }

    public void SetPosition(Vector3 position)
    {
        StarObject.transform.position = position;
    }

    public void SetRotation(Quaternion rotation)
    {
        RotationTransform.localRotation = rotation;
    }

    protected abstract void OnClick();

    public abstract void Open();

    public abstract void Close();
}

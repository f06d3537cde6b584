using UnityEngine;

public class NpcChangeTexture : MonoBehaviour
{
    [SerializeField] private bool _IsMan;

    private Renderer mRenderer;

    private const string cPath = "NetUsers/NetUsersTextures/";
    private const string cManPath = "netUserMan_";
    private const string cWomanPath = "netUserWoman_";

    private void Start()
    {
        // Random.Range with ints excludes the maximum, so the variants 0, 1 and 2 are picked.
        int random = UnityEngine.Random.Range(0, 3);
        Material newTexture = null;

        if (_IsMan)
            newTexture = Resources.Load<Material>(cPath + cManPath + random.ToString());
        else
            newTexture = Resources.Load<Material>(cPath + cWomanPath + random.ToString());

        mRenderer = this.gameObject.GetComponent<Renderer>();
        mRenderer.material = newTexture;

        // The renderer must have at least two material slots, because both are set to the loaded
        // material.
        Material[] mats = mRenderer.materials;
        mats[0] = newTexture;
        mats[1] = newTexture;

        mRenderer.materials = mats;
    }
}

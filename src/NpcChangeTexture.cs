/*
 * Gives the renderer a random man or woman material, variant 0 to 2 because Random.Range's int
 * maximum is exclusive, e.g. "NetUsers/NetUsersTextures/netUserMan_2".
 */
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
        int variant = UnityEngine.Random.Range(0, 3);
        Material newMaterial = null;

        if (_IsMan)
            newMaterial = Resources.Load<Material>(cPath + cManPath + variant.ToString());
        else
            newMaterial = Resources.Load<Material>(cPath + cWomanPath + variant.ToString());

        mRenderer = this.gameObject.GetComponent<Renderer>();
        mRenderer.material = newMaterial;

        // Slots 0 and 1 both get the material, so the renderer needs at least two materials.
        Material[] materials = mRenderer.materials;
        materials[0] = newMaterial;
        materials[1] = newMaterial;

        mRenderer.materials = materials;
    }
}

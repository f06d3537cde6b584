/*
 * Fades a footprint by setting its material alpha from _AlphaCurve over _FadeTime seconds, then
 * destroys the object. It also destroys the material instance that reading MeshRenderer.material
 * created.
 */
using UnityEngine;

public class SnowFootprint : MonoBehaviour
{
    [SerializeField]
    private float _FadeTime = 5.0f;

    [SerializeField]
    private AnimationCurve _AlphaCurve;

    [SerializeField]
    private MeshRenderer _MeshRenderer;

    private float mTimer;
    private Material mMaterial;

    private void Start()
    {
        mMaterial = _MeshRenderer.material;
    }

    private void Update()
    {
        mTimer += Time.deltaTime;

        // The curve is read from 0 to 1 across the fade; past 1 it is read once more before the
        // object is destroyed.
        mMaterial.color = new Color(1, 1, 1, _AlphaCurve.Evaluate(mTimer / _FadeTime));

        if(mTimer > _FadeTime)
        {
            Destroy(gameObject);
        }

    }

    private void OnDestroy()
    {
        Destroy(mMaterial);
    }
}

// Stand-in for the engine's Camera (UnityEngine): lens settings, Camera.main, screen-to-world mapping from its transform and lens; Render gives a blank image.
using System;
using System.Linq;

namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        [SerializeField] float m_FieldOfView = 60f;
        [SerializeField] float m_NearClipPlane = 0.3f;
        [SerializeField] RenderTexture m_TargetTexture;

        // The first enabled camera tagged "MainCamera" in an active object, else the first enabled one.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in Lifecycle.LiveObjects())
                {
                    if (!go.activeInHierarchy) continue;
                    foreach (Camera cam in go.ComponentList.OfType<Camera>())
                    {
                        if (cam.mDestroyed || !cam.enabled) continue;
                        if (go.tag == "MainCamera") return cam;
                        first ??= cam;
                    }
                }
                return first;
            }
        }

        public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = Mathf.Clamp(value, 0.00001f, 179f); }
        public RenderTexture targetTexture { get => m_TargetTexture; set => m_TargetTexture = value; }

        // Nothing is drawn: the target gets a blank image.
        public void Render() => m_TargetTexture?.FillBlank();

        // Half the view's height and width at one unit in front.
        void HalfExtents(out float halfW, out float halfH)
        {
            float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
            halfH = MathF.Tan(m_FieldOfView * 0.5f * MathF.PI / 180f);
            halfW = halfH * aspect;
        }

        // Screen position to camera space at depth z (in front of the camera).
        Vector3 ScreenToLocal(Vector3 p)
        {
            HalfExtents(out float halfW, out float halfH);
            float nx = Screen.width > 0 ? p.x / Screen.width * 2f - 1f : 0f;
            float ny = Screen.height > 0 ? p.y / Screen.height * 2f - 1f : 0f;
            return new Vector3(nx * halfW * p.z, ny * halfH * p.z, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            return t.position + t.rotation * ScreenToLocal(position);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Transform t = transform;
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, m_NearClipPlane));
            return new Ray(origin, origin - t.position);
        }
    }
}

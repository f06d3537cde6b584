// Stand-in for the engine's Transform and RectTransform (UnityEngine): the hierarchy, local and
// world position, rotation and scale, and the layout fields the UI code sets.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        [System.NonSerialized] Transform mParent;
        [System.NonSerialized] internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.mParent != null) t = t.mParent;
                return t;
            }
        }

        public Transform parent
        {
            get => mParent;
            set => SetParent(value, true);
        }

        public int childCount => Children.Count;

        public Transform GetChild(int index) => Children[index];

        public IEnumerator GetEnumerator() => Children.ToArray().GetEnumerator();

        /// <summary>
        /// A root transform always reports sibling index 0, and SetSiblingIndex leaves roots where
        /// they are; in Unity, roots are ordered among the scene's root objects, and both calls
        /// work on that order.
        /// </summary>
        public int GetSiblingIndex() => mParent != null ? mParent.Children.IndexOf(this) : 0;

        public void SetSiblingIndex(int index)
        {
            if (mParent == null) return;
            List<Transform> siblings = mParent.Children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == mParent) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            bool wasAsset = gameObject.IsAssetRoot();
            GameObject go = gameObject;
            if (mParent != null) mParent.Children.Remove(this);
            else go.mScene?.Roots.Remove(go);
            mParent = newParent;
            if (mParent != null)
            {
                mParent.Children.Add(this);
                go.mScene = null;
            }
            else
            {
                go.mScene = SceneManagement.SceneManager.SceneForNewObjects;
                go.mScene?.Roots.Add(go);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 parentScale = mParent != null ? mParent.lossyScale : Vector3.one;
                localScale = new Vector3(Divide(scale.x, parentScale.x), Divide(scale.y, parentScale.y), Divide(scale.z, parentScale.z));
            }
            bool now = go.activeInHierarchy;
            if (!wasAsset && !go.IsAssetRoot())
            {
                if (!was && now) Lifecycle.Activate(go);
                else if (was && !now) Lifecycle.Deactivate(go);
            }
        }

        internal void SetParentDirect(Transform p) => mParent = p;

        static float Divide(float a, float b) => b == 0f ? a : a / b;

        // ---- world space ----

        public Vector3 lossyScale => mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale);

        public Quaternion rotation
        {
            get => mParent == null ? localRotation : mParent.rotation * localRotation;
            set => localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value;
        }

        public Vector3 position
        {
            get => mParent == null ? localPosition : mParent.TransformPoint(localPosition);
            set => localPosition = mParent == null ? value : mParent.InverseTransformPoint(value);
        }

        internal Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 scale = lossyScale;
            return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

    }

    public partial class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        // The anchored position is the local position in this stand-in (no canvas layout runs).
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }

        // Edges relative to the anchors: offsetMin is the lower-left corner, offsetMax the upper-right.
        public Vector2 offsetMin
        {
            get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
            set
            {
                Vector2 max = offsetMax;
                sizeDelta = max - value;
                anchoredPosition = value + Vector2.Scale(sizeDelta, pivot);
            }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                Vector2 min = offsetMin;
                sizeDelta = value - min;
                anchoredPosition = min + Vector2.Scale(sizeDelta, pivot);
            }
        }

        // Takes the place of the plain Transform an object was made with.
        internal void TakeOver(Transform old)
        {
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            Transform p = old.parent;
            if (p != null)
            {
                int index = p.Children.IndexOf(old);
                p.Children[index] = this;
                SetParentDirect(p);
            }
            foreach (Transform child in old.Children) { Children.Add(child); child.SetParentDirect(this); }
        }
    }
}

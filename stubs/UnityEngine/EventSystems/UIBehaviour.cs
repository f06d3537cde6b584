// Stand-in for the engine's UIBehaviour (UnityEngine.EventSystems): the base of the UI components,
// with the life cycle messages as overridable methods and IsActive.
namespace UnityEngine.EventSystems
{
    public abstract partial class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        // Enabled and its object active in the hierarchy.
        public virtual bool IsActive() => enabled && gameObject != null && gameObject.activeInHierarchy;
    }
}

// Stand-in for UnityEngine.Component: a part attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject => go;

        public Transform transform => go?.transform;

        public override string name
        {
            get => go?.name;
            set
            {
                if (go != null) go.name = value;
            }
        }

        public T GetComponent<T>() => go.GetComponent<T>();

        public T[] GetComponents<T>() => go.GetComponents<T>();

        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);

        public T[] GetComponentsInParent<T>(bool includeInactive) => go.GetComponentsInParent<T>(includeInactive);

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (this is Behaviour b && b.live)
            {
                b.live = false;
                Host.Send(this, "OnDisable");
            }
            if (this is MonoBehaviour mb) mb.StopAllCoroutines();
            if (awoken) Host.Send(this, "OnDestroy");
            destroyed = true;
            go.components.Remove(this);
            if (this is Behaviour) Host.behaviours.Remove((Behaviour)this);
        }
    }
}

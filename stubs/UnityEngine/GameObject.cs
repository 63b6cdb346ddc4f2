// Stand-in for UnityEngine.GameObject: a node of the hierarchy holding a Transform and other components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        private bool dying;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { go = this, awoken = true });
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) ActiveChanged();
        }

        // Runs Awake/OnEnable or OnDisable after activeInHierarchy changed, here and below.
        internal void ActiveChanged()
        {
            bool on = activeInHierarchy;
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed) continue;
                if (on && !c.awoken)
                {
                    c.awoken = true;
                    Host.Send(c, "Awake");
                }
                if (c is Behaviour b) b.Refresh();
                if (!on && c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.ActiveChanged();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (activeInHierarchy)
            {
                c.awoken = true;
                Host.Send(c, "Awake");
                if (c is Behaviour b) b.Refresh();
            }
            return c;
        }

        private void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is Behaviour b) Host.behaviours.Add(b);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var found = new List<T>();
            Collect(found, false, true);
            return found.Count > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive, false);
            return found.ToArray();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        // Depth-first, self first; stops at the first match when firstOnly.
        private bool Collect<T>(List<T> found, bool includeInactive, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy) return false;
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                    if (firstOnly) return true;
                }
            }
            foreach (Transform child in transform.children)
                if (child.gameObject.Collect(found, includeInactive, firstOnly)) return true;
            return false;
        }

        internal override void DestroyNow()
        {
            if (destroyed || dying) return;
            dying = true;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            for (int i = components.Count - 1; i > 0; i--)
                if (i < components.Count) components[i].DestroyNow();
            transform.Detach();
            transform.destroyed = true;
            destroyed = true;
            Host.objects.Remove(this);
        }

        // Copies src and its children (no messages yet); map gets original -> copy for objects and components.
        internal static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(src.name) { active = src.active };
            Transform from = src.transform, to = copy.transform;
            to.Attach(parent);
            to.position = from.position;
            to.rotation = from.rotation;
            to.localScale = from.localScale;
            map[src] = copy;
            map[from] = to;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var k = (Component)c.ShallowCopy();
                k.awoken = false;
                if (k is Behaviour b) b.live = false;
                if (k is MonoBehaviour mb) mb.started = false;
                copy.Attach(k);
                map[c] = k;
            }
            foreach (Transform child in from.children) CopyTree(child.gameObject, to, map);
            return copy;
        }
    }
}

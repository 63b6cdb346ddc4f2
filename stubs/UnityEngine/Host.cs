// Stand-in for the Unity player loop: the host runs frames through it and resets the engine between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int frameSerial;

        public static void RunFrame()
        {
            frameSerial++;
            Input.BeginFrame();
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b is MonoBehaviour m && !m.started && Runs(m))
                {
                    m.started = true;
                    Send(m, "Start");
                }
            }
            SendToAll("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.lastStepFrame != frameSerial) c.Step();
            coroutines.RemoveAll(c => c.done);
            SendToAll("LateUpdate");
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (!(b is Camera cam) || !Runs(cam)) continue;
                // Cameras with a target texture are not rendered here; Unity renders them into it.
                if (cam.targetTexture == null) cam.Render();
                RenderTexture.active = cam.targetTexture;
                foreach (MonoBehaviour m in cam.gameObject.GetComponents<MonoBehaviour>())
                    if (Runs(m)) Send(m, "OnPostRender");
            }
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Input.EndFrame();
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Object.Destroy(go);
            foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            Input.Clear();
            Time.frameCount = 0;
            Time.time = 0f;
            Screen.SetResolution(1920, 1080, true);
            RenderTexture.active = null;
            Application.absoluteURL = "";
            TouchKit.removeAllGestureRecognizers();
        }

        private static bool Runs(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        private static void SendToAll(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b is MonoBehaviour m && m.started && Runs(m)) Send(m, message);
        }

        // Calls a message method by name, private or public; the most derived declaration wins.
        internal static void Send(Component target, string message)
        {
            if (!(target is MonoBehaviour mb) || target.destroyed) return;
            MethodInfo method = FindMessage(target.GetType(), message);
            if (method == null) return;
            try
            {
                if (method.Invoke(target, null) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
            }
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethod(message, flags, null, Type.EmptyTypes, null);
            messages[(type, message)] = found;
            return found;
        }

        internal static void LogException(Exception e)
        {
            string trace = e.StackTrace;
            int end = trace == null ? -1 : trace.IndexOf('\n');
            string where = trace == null ? "" : " " + (end < 0 ? trace : trace.Substring(0, end)).Trim();
            Debug.LogError(e.GetType().FullName + ": " + e.Message + where);
        }
    }
}

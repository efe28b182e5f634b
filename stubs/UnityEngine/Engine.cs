// Stand-in for the Unity engine's player loop: the host builds the scene and steps the frames on
// simulated time. Awake, OnEnable, Start, Update, Invoke, coroutines, tweens, LateUpdate, then the
// frame's Destroy calls and scene load, in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public string name; public float until; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static bool loading;
        static Action scene;
        static bool reload;
        static int frameCount;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // A fresh start: every object goes, then the host's scene is built and woken.
        internal static void Load(Action build)
        {
            Kill(objects.ToArray());
            invokes.Clear();
            routines.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            Time.time = 0;
            scene = build;
            Build();
        }

        internal static void LoadScene() => reload = true;

        static void Build()
        {
            var before = objects.Count;
            loading = true;
            scene();
            loading = false;
            foreach (var go in objects.Skip(before).Where(o => o.transform.parent == null).ToArray())
                if (go.activeInHierarchy) Wake(go);
        }

        internal static void Frame(float dt)
        {
            frameCount++;
            Time.deltaTime = dt;
            Time.time += dt;
            foreach (var m in Live())
            {
                if (m.started || !m.live) continue;
                m.started = true;
                if (Send(m, "Start") is IEnumerator e) Run(new Routine { owner = m, body = e });
            }
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToArray())
            {
                invokes.Remove(i);
                if (i.owner) Send(i.owner, i.method);
            }
            foreach (var m in Live()) if (m.started && m.live) Send(m, "Update");
            foreach (var r in routines.ToArray())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (routines.Contains(r) && r.frame < frameCount && Time.time >= r.until) Step(r);
            }
            DG.Tweening.DOTween.Step(dt);
            foreach (var m in Live()) if (m.started && m.live) Send(m, "LateUpdate");
            Input.last.Clear();
            Input.last.UnionWith(Input.held);
            EndFrame();
        }

        static void EndFrame()
        {
            while (doomed.Count > 0)
            {
                var list = doomed.ToArray();
                doomed.Clear();
                Kill(list);
            }
            if (!reload) return;
            reload = false;
            var survivors = objects.Where(o => o.keep).ToArray();
            Kill(objects.Where(o => !o.keep && o.transform.parent == null).ToArray());
            Build();
            foreach (var go in survivors) go.SendMessage("OnLevelWasLoaded", 0);
            EndFrame();
        }

        static MonoBehaviour[] Live() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(m => m.live).ToArray();

        internal static void Run(Routine r)
        {
            if (r.body == null) return;
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            r.frame = frameCount;
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Console.WriteLine("Exception: " + e); more = false; }
            // Anything yielded other than WaitForSeconds resumes the routine on the next frame. So
            // yielding a nested coroutine or WaitForEndOfFrame does not wait for it here, unlike
            // in Unity.
            if (!more) routines.Remove(r);
            else r.until = r.body.Current is WaitForSeconds w ? w.until : 0;
        }

        internal static void Wake(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                if (c is Behaviour b && b.enabled) Toggle(b, true);
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Wake(child.gameObject);
        }

        internal static void Sleep(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToArray()) Toggle(b, false);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.active) Sleep(child.gameObject);
        }

        internal static void Toggle(Behaviour b, bool on)
        {
            if (b.live == on || !b.awoken) return;
            b.live = on;
            Send(b, on ? "OnEnable" : "OnDisable");
        }

        static void Kill(GameObject[] list)
        {
            foreach (var go in list)
            {
                if (go.destroyed) continue;
                if (go.activeInHierarchy) Sleep(go);
                go.transform.SetParent(null);
                Gone(go);
            }
        }

        static void Gone(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
            go.active = false;
            objects.Remove(go);
            foreach (var child in go.transform.children.ToArray()) Gone(child.gameObject);
        }

        // Calls a script's message or method by name, as Unity does; an exception is logged and the
        // frame goes on.
        internal static object Send(Component c, string method, params object[] args)
        {
            var key = (c.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var m)) methods[key] = m = Find(c.GetType(), method, args.Length);
            try { return m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); return null; }
        }

        static MethodInfo Find(Type t, string name, int count)
        {
            for (; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == count) return m;
            return null;
        }
    }
}

// Stand-in for the Unity engine's player loop (not the real engine). The host program calls
// Engine.Frame to run one frame; a frame is 0.02 s of game time times Time.timeScale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        const double Epsilon = 1e-4;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour target, string method, double due, float repeat)> invokes = new();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object target, double due)> destroys = new();
        static readonly HashSet<(BoxCollider trigger, CharacterController body)> inside = new();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();
        /// <summary>While above zero, Awake waits: a scene or a copy is still being put together.</summary>
        internal static int loading;
        internal static double now;
        /// <summary>Set by Application.Quit: the host ends the run.</summary>
        public static bool quit;

        sealed class Routine { public MonoBehaviour owner; public IEnumerator body; public double wake; }

        /// <summary>Forgets every object, timer and setting, as a fresh start of the player.</summary>
        public static void Reset()
        {
            objects.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear(); inside.Clear();
            now = 0; quit = false; loading = 0;
            Time.timeScale = 1f; Time.deltaTime = 0f; AudioListener.volume = 1f;
            Input.Clear();
            SceneManager.Clear();
        }

        /// <summary>Makes an object whose tree is a prefab: neither found nor run, only copied.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static void Frame()
        {
            // Every frame here is a fixed 0.02 s of game time times Time.timeScale, and
            // FixedUpdate runs exactly once per frame; in Unity, deltaTime follows real time and
            // FixedUpdate may run zero or several times a frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            now += Time.deltaTime;
            Phase("FixedUpdate");
            Triggers();
            Phase("Update");
            foreach (Animator a in Object.FindObjectsOfType<Animator>()) { if (a.enabled) { a.Advance(Time.deltaTime); } }
            RunInvokes();
            RunRoutines();
            Phase("LateUpdate");
            foreach (var d in destroys.Where(d => d.due <= now + Epsilon).ToList()) { destroys.Remove(d); Kill(d.target); }
        }

        internal static List<GameObject> Live() => objects.Where(g => g.InScene && g.activeInHierarchy).ToList();

        static void Phase(string method)
        {
            foreach (MonoBehaviour m in Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (m.destroyed || !m.enabled || !m.awoken || !m.gameObject.activeInHierarchy) { continue; }
                if (!m.started) { m.started = true; Call(m, "Start", null, false); }
                Call(m, method, null, false);
            }
        }

        /// <summary>Awakes the scripts of an object's active tree that have not woken yet.</summary>
        internal static void Awaken(GameObject g)
        {
            if (loading > 0 || !g.InScene || !g.activeInHierarchy) { return; }
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
            {
                m.awoken = true;
                Call(m, "Awake", null, false);
            }
            foreach (Transform c in g.transform.children.ToList()) { Awaken(c.gameObject); }
        }

        static MethodInfo Find(Type type, string method, int count)
        {
            if (!methods.TryGetValue((type, method, count), out MethodInfo info))
            {
                for (Type t = type; t != null && info is null; t = t.BaseType)
                {
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == count);
                }
                methods[(type, method, count)] = info;
            }
            return info;
        }

        internal static object Call(MonoBehaviour target, string method, object arg, bool required)
        {
            MethodInfo info = Find(target.GetType(), method, arg is null ? 0 : 1);
            if (info is null)
            {
                if (required) { throw new MissingMethodException($"{target.GetType().Name} has no method {method}"); }
                return null;
            }
            try { return info.Invoke(target, arg is null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static void Send(GameObject g, string method, object arg, bool required)
        {
            var receivers = g.components.OfType<MonoBehaviour>().Where(m => Find(m.GetType(), method, arg is null ? 0 : 1) != null).ToList();
            // Here a required message with no receiver throws, whereas Unity's SendMessage with
            // RequireReceiver logs an error instead.
            if (required && receivers.Count == 0) { throw new MissingMethodException($"SendMessage {method} has no receiver on {g.name}"); }
            foreach (MonoBehaviour m in receivers) { Call(m, method, arg, true); }
        }

        internal static void Invoke(MonoBehaviour target, string method, float time, float repeat) => invokes.Add((target, method, now + time, repeat));

        static void RunInvokes()
        {
            while (true)
            {
                var due = invokes.Where(i => i.due <= now + Epsilon).OrderBy(i => i.due).FirstOrDefault();
                if (due.target is null) { return; }
                invokes.Remove(due);
                if (due.repeat > 0) { invokes.Add((due.target, due.method, due.due + due.repeat, due.repeat)); }
                Call(due.target, due.method, null, true);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            // Only WaitForSeconds delays a routine here; any other yielded value, a nested
            // coroutine included, resumes it the next frame, whereas Unity waits for a nested
            // coroutine to finish.
            r.wake = r.body.Current is WaitForSeconds w ? now + w.seconds : now;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && r.wake <= now + Epsilon) { Step(r); }
            }
        }

        /// <summary>Coroutines stop with their object, as in the engine.</summary>
        internal static void StopCoroutines(GameObject g) => routines.RemoveAll(r => IsIn(r.owner.transform, g.transform));

        static bool IsIn(Transform t, Transform tree) => t is not null && (ReferenceEquals(t, tree) || IsIn(t.parentTransform, tree));

        internal static void Destroy(Object target, float t)
        {
            if (target != null) { destroys.Add((target, now + t)); }
        }

        static void Kill(Object target)
        {
            if (target.destroyed) { return; }
            target.destroyed = true;
            if (target is Component c)
            {
                c.gameObject.components.Remove(c);
                Forget(c);
                return;
            }
            var g = (GameObject)target;
            foreach (Transform child in g.transform.children.ToList()) { Kill(child.gameObject); }
            g.transform.parentTransform?.children.Remove(g.transform);
            objects.Remove(g);
            foreach (Component k in g.components) { k.destroyed = true; Forget(k); }
        }

        static void Forget(Component c)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.target, c));
            routines.RemoveAll(r => ReferenceEquals(r.owner, c));
            inside.RemoveWhere(p => ReferenceEquals(p.trigger, c) || ReferenceEquals(p.body, c));
        }

        /// <summary>Trigger boxes tell their scripts when an active character controller enters or leaves them.</summary>
        static void Triggers()
        {
            var live = Live().SelectMany(g => g.components).ToList();
            var bodies = live.OfType<CharacterController>().ToList();
            foreach (BoxCollider box in live.OfType<BoxCollider>().Where(b => b.enabled && b.isTrigger))
            {
                foreach (CharacterController body in bodies)
                {
                    // Here only the controller's position point is tested, and only the trigger's
                    // object gets the message; Unity tests the colliders' volumes and also
                    // messages the other object.
                    bool isIn = box.Contains(body.transform.position);
                    if (isIn == inside.Contains((box, body))) { continue; }
                    if (isIn) { inside.Add((box, body)); } else { inside.Remove((box, body)); }
                    Send(box.gameObject, isIn ? "OnTriggerEnter" : "OnTriggerExit", body, false);
                }
            }
        }

        /// <summary>Copies a prefab's whole tree; fields that point inside the tree point at the copy.</summary>
        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            loading++;
            GameObject copy = Copy(original, map);
            foreach (Component c in map.Values.OfType<Component>().Where(c => c is not Transform)) { Remap(c, map); }
            if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            loading--;
            Awaken(copy);
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name, whereas Unity's Instantiate adds (Clone) to the
            // root's name.
            var g = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => c is not Transform))
            {
                // Every field is copied here, private ones included, whereas Unity's Instantiate
                // copies only serialized fields.
                var k = (Component)c.ShallowCopy();
                k.gameObject = g;
                if (k is MonoBehaviour m) { m.awoken = m.started = false; }
                g.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform t = Copy(child.gameObject, map).transform;
                t.parentTransform = g.transform;
                g.transform.children.Add(t);
            }
            return g;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    // Only single Object fields and Object arrays are remapped here, whereas Unity
                    // also remaps references held in serialized lists.
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) { f.SetValue(c, mapped); }
                    else if (v is Object[] array && array.Any(e => e is not null && map.ContainsKey(e)))
                    {
                        var a = (Object[])array.Clone();
                        for (int i = 0; i < a.Length; i++) { if (a[i] is not null && map.TryGetValue(a[i], out Object m)) { a[i] = m; } }
                        f.SetValue(c, a);
                    }
                }
            }
        }
    }
}

// Stand-in for the Unity engine (not served by any registry): the scene, its frame loop, the message
// calls found by reflection, invokes, coroutines, 2D triggers and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal class Scheduled
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
            public IEnumerator routine;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Scheduled> invokes = new List<Scheduled>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object obj, float due)>();
        static readonly List<Scheduled> routines = new List<Scheduled>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool building, inFrame;
        static string pending;
        static int frame;

        /// <summary>
        /// The host's: the code that builds the scene of that name.
        /// </summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>
        /// Destroys the scene's objects and builds the named scene; called during a frame, at its end.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            // Outside a frame the new scene is built at once, before LoadScene returns; Unity
            // finishes a LoadScene call only in a later frame.
            if (!inFrame)
                Load();
        }

        static void Load()
        {
            string sceneName = pending;
            pending = null;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    Kill(go);
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            touching.Clear();
            building = true;
            // A name with no registered builder throws KeyNotFoundException here, where Unity logs
            // an error saying the scene cannot be loaded.
            builders[sceneName]();
            building = false;
            // The builder has wired every field; now the active objects wake.
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    Activate(go, true);
        }

        /// <summary>
        /// The host's: one frame of the given unscaled seconds.
        /// </summary>
        public static void Step(float seconds)
        {
            if (pending != null)
                Load();
            inFrame = true;
            frame++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Running())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // Overlaps are tested once per frame, before Update, with no Rigidbody2D needed and no
            // OnTriggerStay2D sent; Unity tests them in its physics step, needs a Rigidbody2D on
            // one of the two colliders, and also sends OnTriggerStay2D.
            Triggers();
            foreach (MonoBehaviour b in Running())
                if (b.started && Live(b))
                    Send(b, "Update");
            Tween.UpdateAll();
            foreach (Scheduled s in invokes.ToArray())
            {
                if (!invokes.Contains(s) || s.due > Time.time)
                    continue;
                if (s.rate < 0f || !s.owner)
                    invokes.Remove(s);
                else
                    s.due += s.rate;
                if (s.owner)
                    Send(s.owner, s.method);
            }
            foreach (Scheduled s in routines.ToArray())
                if (s.frame < frame && s.due <= Time.time)
                {
                    routines.Remove(s);
                    Resume(s);
                }
            foreach (MonoBehaviour b in Running())
                if (b.started && Live(b))
                    Send(b, "LateUpdate");
            foreach ((Object obj, float due) d in destroys.ToArray())
                if (d.due <= Time.time)
                {
                    destroys.Remove(d);
                    // The scripts destroy whole game objects only.
                    if (d.obj is GameObject go)
                        Kill(go);
                }
            inFrame = false;
            if (pending != null)
                Load();
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b)
                            running.Add(b);
            return running;
        }

        static bool Live(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Tree(child.gameObject))
                    yield return g;
        }

        /// <summary>
        /// Called when go becomes active or inactive in the hierarchy: Awake and OnEnable on the
        /// way in, OnDisable on the way out.
        /// </summary>
        internal static void Activate(GameObject go, bool active)
        {
            if (building || go.activeInHierarchy != active)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    if (active && !b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    if (b.enabled && b.awoken && b.onEnabled != active && go.activeInHierarchy == active)
                    {
                        b.onEnabled = active;
                        Send(b, active ? "OnEnable" : "OnDisable");
                    }
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject, active);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed)
                return;
            bool was = go.activeInHierarchy;
            go.active = false;
            if (was)
                Activate(go, false);
            go.transform.parent = null;
            foreach (GameObject g in Tree(go))
            {
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour b && b.awoken)
                        Send(b, "OnDestroy");
                    c.destroyed = true;
                }
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c)
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                        if (f.DeclaringType.IsSubclassOf(typeof(Component)))
                            f.SetValue(pair.Value, Remap(f.GetValue(c), map));
            return clone;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components)
                if (!(c is Transform))
                {
                    Component copy = (Component) Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                    map[c] = copy;
                }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, map).transform.parent = go.transform;
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                Array copy = (Array) array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList) Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        internal static void Resume(Scheduled s)
        {
            try
            {
                if (!s.owner || !s.routine.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            s.frame = frame;
            // Only WaitForSeconds delays the routine by time. Any other yielded value, including a
            // nested IEnumerator, resumes it in the next frame, whereas Unity waits for a nested
            // routine to finish.
            s.due = Time.time + (s.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
            routines.Add(s);
        }

        internal static void Send(MonoBehaviour b, string message, object argument = null)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
                methods[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>
        /// Enabled colliders on active objects whose axis-aligned boxes overlap (touching edges do
        /// not) get OnTriggerEnter2D once, and OnTriggerExit2D when that ends.
        /// </summary>
        static void Triggers()
        {
            List<(Collider2D c, Vector3 centre, Vector3 half)> boxes = new List<(Collider2D, Vector3, Vector3)>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D col && col.enabled)
                        {
                            Vector3 size = Vector3.Scale(col.size, col.transform.lossyScale);
                            boxes.Add((col, col.transform.TransformPoint(col.offset), new Vector3(Math.Abs(size.x) / 2f, Math.Abs(size.y) / 2f, 0f)));
                        }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].c.gameObject != boxes[j].c.gameObject
                        && Math.Abs(boxes[i].centre.x - boxes[j].centre.x) < boxes[i].half.x + boxes[j].half.x
                        && Math.Abs(boxes[i].centre.y - boxes[j].centre.y) < boxes[i].half.y + boxes[j].half.y)
                        now.Add((boxes[i].c, boxes[j].c));
            foreach ((Collider2D a, Collider2D b) pair in touching)
                if (!now.Contains(pair))
                {
                    Tell(pair.a, pair.b, "OnTriggerExit2D");
                    Tell(pair.b, pair.a, "OnTriggerExit2D");
                }
            foreach ((Collider2D a, Collider2D b) pair in new List<(Collider2D, Collider2D)>(now))
                if (!touching.Contains(pair))
                {
                    if (!Live(pair.a) || !Live(pair.b))
                    {
                        now.Remove(pair);
                        continue;
                    }
                    Tell(pair.a, pair.b, "OnTriggerEnter2D");
                    Tell(pair.b, pair.a, "OnTriggerEnter2D");
                }
            touching = now;
        }

        static void Tell(Collider2D side, Collider2D other, string message)
        {
            if (side.gameObject && side.gameObject.activeInHierarchy)
                foreach (Component c in side.gameObject.components.ToArray())
                    if (c is MonoBehaviour b)
                        Send(b, message, other);
        }
    }
}

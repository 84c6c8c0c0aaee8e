// Stand-in for the Unity engine's player loop (namespace UnityEngine), not the engine: the host's
// part that a test or the example calls. Frame() plays one frame in the engine's order (Start,
// FixedUpdate steps, OnMouseDown, Update, coroutines, LateUpdate, OnGUI, then the destroyed objects
// go); Reset() empties the scene and the stand-in's state. Physics contacts are not simulated: the
// host delivers them with SendMessage("OnTriggerEnter2D", collider2D) and the like.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Unscaled seconds that one Frame() lasts.</summary>
        public static float frameTime = 0.02f;

        /// <summary>Exceptions that scripts threw (printed, as the engine logs them).</summary>
        public static int errors;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> pending = new List<Object>();
        static List<Routine> routines = new List<Routine>();
        static double fixedTime;
        static bool inFrame;
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wakeAt;
            public int frame;
            public bool afterFixed;
        }

        /// <summary>Plays one frame.</summary>
        public static void Frame()
        {
            inFrame = true;
            Time.frameCount++;
            float dt = frameTime * Time.timeScale;
            Time.now += dt;
            while (Scripts().Any(m => !m.started))
            {
                foreach (MonoBehaviour m in Scripts().Where(m => !m.started))
                {
                    m.started = true;
                    IEnumerator routine = Invoke(m, "Start", null) as IEnumerator;
                    if (routine != null) StartCoroutine(m, routine);
                }
            }
            while (fixedTime + Time.fixedDeltaTime <= Time.now + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
                Resume(true);
            }
            Time.deltaTime = dt;
            RaycastHit hit;
            if (Input.GetMouseButtonDown(0) && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
            {
                hit.collider.SendMessage("OnMouseDown");
            }
            Send("Update");
            Resume(false);
            Send("LateUpdate");
            Send("OnGUI");
            foreach (Object o in pending.ToArray()) Kill(o);
            pending.Clear();
            inFrame = false;
        }

        /// <summary>Plays frames for the given game seconds (at least one frame).</summary>
        public static void Play(float seconds)
        {
            double end = Time.now + seconds - 1e-6;
            do Frame(); while (Time.now < end);
        }

        /// <summary>Empties the scene and the stand-in's state between tests.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray()) Kill(g);
            objects.Clear();
            pending.Clear();
            routines.Clear();
            Time.now = fixedTime = 0;
            Time.frameCount = errors = 0;
            Time.timeScale = 1;
            Time.deltaTime = frameTime;
            Input.Reset();
            PlayerPrefs.prefs.Clear();
            Application.loadedLevelName = "";
            Application.loadedLevel = 0;
            Application.levels.Clear();
            Random.seed = 0;
        }

        /// <summary>Makes a prefab, an object outside the scene: it and its children get no messages
        /// and are not found; Instantiate makes live copies of it.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject g = new GameObject(name);
            g.asset = true;
            return g;
        }

        internal static GameObject Owner(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToList(); }

        static IEnumerable<MonoBehaviour> Scripts() { return Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        static IEnumerable<GameObject> ActiveTree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.Where(c => c.gameObject.active).SelectMany(c => ActiveTree(c.gameObject)));
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour m in Scripts().Where(m => m.started))
            {
                if (!m || !m.gameObject.activeInHierarchy) continue;
                GUILayout.top = 0;
                Invoke(m, message, null);
            }
        }

        /// <summary>Calls a script's method of that name, private ones too; an exception is printed
        /// and the frame goes on, as in the engine.</summary>
        internal static object Invoke(Component c, string name, object value)
        {
            if (!(c is MonoBehaviour)) return null;
            Tuple<Type, string> key = Tuple.Create(c.GetType(), name);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                methods[key] = method;
            }
            if (method == null) return null;
            try
            {
                return method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(name + " of " + c.GetType().Name + ": " + e.InnerException);
                errors++;
                return null;
            }
        }

        /// <summary>Awake (once) and OnEnable for a script whose object is active.</summary>
        internal static void Enable(Component c)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if (m == null) return;
            if (!m.awoken)
            {
                m.awoken = true;
                Invoke(m, "Awake", null);
            }
            Invoke(m, "OnEnable", null);
        }

        /// <summary>Sends OnEnable or OnDisable down the part of the tree whose state changed.</summary>
        internal static void Activated(GameObject g, bool wasActive)
        {
            if (!wasActive && !g.activeInHierarchy) return;
            foreach (Component c in ActiveTree(g).SelectMany(o => o.components).ToList())
            {
                if (wasActive) Invoke(c, "OnDisable", null);
                else Enable(c);
            }
        }

        static void Kill(Object o)
        {
            if (!o) return;
            GameObject g = o as GameObject;
            if (g == null)
            {
                Component c = (Component)o;
                if (c.gameObject.activeInHierarchy) Invoke(c, "OnDisable", null);
                Invoke(c, "OnDestroy", null);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            if (g.activeInHierarchy) Activated(g, true);
            List<GameObject> tree = Tree(g).ToList();
            foreach (Component c in tree.SelectMany(t => t.components).ToList()) Invoke(c, "OnDestroy", null);
            g.transform.SetParent(null);
            foreach (GameObject t in tree)
            {
                t.destroyed = true;
                t.components.ForEach(c => c.destroyed = true);
                objects.Remove(t);
            }
        }

        /// <summary>A level load: every object not kept by DontDestroyOnLoad goes, at the end of the
        /// frame when a script loads, at once when the host does.</summary>
        internal static void Unload()
        {
            List<GameObject> scene = objects.Where(g => g.transform.parent == null && !g.persistent && !g.asset).ToList();
            if (inFrame) pending.AddRange(scene);
            else scene.ForEach(Kill);
        }

        /// <summary>Copies an object with its children; components get the values of their public
        /// fields, references inside the copied tree pointing at the copies.</summary>
        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform t = copy.transform;
            t.SetParent(parent);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.Attach(copy);
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, t, map);
            if (parent == null)
            {
                foreach (KeyValuePair<object, object> pair in map.ToList())
                {
                    if (!(pair.Key is Component) || pair.Key is Transform) continue;
                    for (Type type = pair.Key.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                    {
                        foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                        {
                            if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            return copy;
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
            IList list = value as IList;
            if (list == null) return value;
            IList copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
            {
                if (value is Array) copy[i] = Map(list[i], map);
                else copy.Add(Map(list[i], map));
            }
            return copy;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("coroutine of " + r.owner.GetType().Name + ": " + e);
                errors++;
                return false;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wakeAt = wait != null ? Time.now + wait.seconds : 0;
            r.afterFixed = r.body.Current is WaitForFixedUpdate;
            r.frame = Time.frameCount;
            return true;
        }

        static void Resume(bool afterFixed)
        {
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (r.afterFixed == afterFixed && (afterFixed || r.frame < Time.frameCount && Time.now >= r.wakeAt - 1e-6))
                {
                    if (!Step(r)) routines.Remove(r);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate
    {
    }
}

// Stand-in for the Unity engine's player loop, not a Unity API: the host and the tests register scenes by
// build index, load them and run frames. A frame calls Start, checks triggers, calls Update and the IK
// pass, resumes coroutines and then carries out a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        internal static bool building;
        internal static Scene scene;
        static int pending = -1;
        static AsyncOperation pendingOperation;
        internal static KeyCode key;
        public static bool quit;

        /// <summary>build creates the scene's objects and fills their fields, as a scene file does.</summary>
        public static void AddScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        internal static int IndexOf(string name) { return scenes.First(s => s.Value.Key == name).Key; }

        internal static void Request(int buildIndex, AsyncOperation operation)
        {
            pending = buildIndex;
            pendingOperation = operation;
        }

        /// <summary>Drops the scene's objects but those kept across loads, then builds and wakes the new one.</summary>
        public static void Load(int buildIndex)
        {
            // Unlike Unity, unloading sends OnDisable but never OnDestroy.
            foreach (GameObject g in objects.Where(g => !g.transform.root.gameObject.keep).ToList())
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.live))
                {
                    b.live = false;
                    Send(b, "OnDisable");
                }
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            routines.RemoveAll(r => r.owner.destroyed);
            scene = new Scene { buildIndex = buildIndex, name = scenes[buildIndex].Key };
            Console.WriteLine("Scene loaded: " + buildIndex + " " + scene.name);
            int first = objects.Count;
            building = true;
            scenes[buildIndex].Value();
            building = false;
            foreach (GameObject g in objects.Skip(first).Where(g => g.transform.parent == null).ToList())
            {
                Refresh(g);
            }
        }

        /// <summary>Runs one frame; true when it ended in a scene load.</summary>
        public static bool Frame()
        {
            // Each frame lasts a fixed 0.02 seconds times timeScale, whereas Unity measures real
            // frame time.
            Time.deltaTime = FrameTime * Time.timeScale;
            // What a Start enables gets its Start in the same frame.
            for (List<Behaviour> fresh; (fresh = Live().Where(b => !b.started).ToList()).Count > 0;)
            {
                foreach (Behaviour b in fresh.Where(b => b.live))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Triggers();
            // Unlike Unity, no FixedUpdate or LateUpdate is ever called; only Start, trigger
            // messages, Update, OnAnimatorIK and coroutines run.
            foreach (Behaviour b in Live().Where(b => b.started))
            {
                if (b.live)
                {
                    Send(b, "Update");
                }
                if (b is Animator && b.live)
                {
                    b.gameObject.components.OfType<MonoBehaviour>().Where(m => m.live).ToList().ForEach(m => Send(m, "OnAnimatorIK"));
                }
            }
            routines.ToList().ForEach(r => r.Tick());
            routines.RemoveAll(r => r.done);
            if (pending >= 0 && pendingOperation != null && pendingOperation.progress < 0.9f)
            {
                pendingOperation.progress = 0.9f;
            }
            else if (pending >= 0)
            {
                int index = pending;
                AsyncOperation operation = pendingOperation;
                pending = -1;
                Load(index);
                if (operation != null)
                {
                    operation.progress = 1f;
                }
                return true;
            }
            return false;
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (float t = FrameTime / 2; t < seconds && !quit; t += FrameTime)
            {
                Frame();
            }
        }

        /// <summary>The key is down for one frame; true when that frame ended in a scene load.</summary>
        public static bool Press(KeyCode pressed)
        {
            key = pressed;
            bool loaded = Frame();
            key = KeyCode.None;
            return loaded;
        }

        static List<Behaviour> Live()
        {
            return objects.SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.live).ToList();
        }

        static void Triggers()
        {
            BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
            touching.RemoveWhere(p => !boxes.Contains(p.Item1) || !boxes.Contains(p.Item2));
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // Unlike Unity, a trigger message needs no Rigidbody on either object; an
                    // overlap where one box is a trigger is enough.
                    bool hit = (a.isTrigger || b.isTrigger) && a.Overlaps(b);
                    if (hit != touching.Contains((a, b)))
                    {
                        string message = hit ? "OnTriggerEnter" : "OnTriggerExit";
                        if (hit) touching.Add((a, b)); else touching.Remove((a, b));
                        a.gameObject.SendMessage(message, b);
                        b.gameObject.SendMessage(message, a);
                    }
                }
            }
        }

        /// <summary>Wakes, enables or disables the object's behaviours and its children's, as their state now asks.</summary>
        internal static void Refresh(GameObject g)
        {
            if (building)
            {
                return;
            }
            bool active = g.activeInHierarchy;
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
            {
                Refresh(b, active);
            }
            foreach (Transform child in g.transform.children.ToList())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Refresh(Behaviour b)
        {
            if (!building)
            {
                Refresh(b, b.gameObject.activeInHierarchy);
            }
        }

        static void Refresh(Behaviour b, bool active)
        {
            if (active && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (!active)
            {
                routines.ForEach(r => r.done |= r.owner == b);
            }
            bool live = active && b.enabled;
            if (live != b.live)
            {
                b.live = live;
                Send(b, live ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>Calls the named method if the component has one; an exception is printed, as Unity's console does.</summary>
        internal static void Send(Component c, string method, object arg = null)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
            {
                return;
            }
            ParameterInfo[] p = m.GetParameters();
            try
            {
                m.Invoke(c, p.Length == 0 ? null : new[] { arg is string && p[0].ParameterType != typeof(string) ? Convert.ChangeType(arg, p[0].ParameterType) : arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public bool invoke, done;
        float wait;
        AsyncOperation operation;

        public void Tick()
        {
            if (done || (operation != null && operation.progress < 1f) || (wait -= Time.deltaTime) > 1e-4f)
            {
                return;
            }
            Resume();
        }

        public void Resume()
        {
            if (!body.MoveNext())
            {
                done = true;
                return;
            }
            wait = body.Current is WaitForSeconds w ? w.seconds : 0;
            operation = body.Current as AsyncOperation;
        }
    }
}

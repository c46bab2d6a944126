// Stand-in of the Unity engine (not the engine): its frame loop, time, input and log, with only
// the members that src/ and example/ call. The host (example/ or a test) holds keys in
// Input.held and calls Engine.Frame once a frame; Engine.Reset empties the level.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Each frame lasts exactly 0.02 s and FixedUpdate runs once in it. In Unity, frame time
        /// varies and FixedUpdate keeps its own step.
        /// </summary>
        public static float deltaTime => Engine.Step;
        public static float time => (float)Engine.now;
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0 }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetMouseButton(int button) => button == 0 && held.Contains(KeyCode.Mouse0);

        /// <summary>
        /// Only Vertical is read, and it jumps straight to -1, 0 or 1; any other name, Horizontal
        /// too, gives 0. Unity smooths key axes and throws for an unknown axis.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName != "Vertical")
                return 0f;
            return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Ignored in this stub: AddComponent adds no required component, unlike Unity.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    public static class Engine
    {
        public const float Step = 0.02f;
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static double now;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<(GameObject target, double due)> doomed = new List<(GameObject, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        class Timer
        {
            public MonoBehaviour owner;
            public double due;
            public Func<float> step;    // runs once, and gives the next delay, or below 0 to stop
        }

        public static void Reset()
        {
            objects.Clear();
            started.Clear();
            touching.Clear();
            timers.Clear();
            doomed.Clear();
            Input.held.Clear();
            now = 0;
        }

        // One frame: Awake and Start, the physics step, triggers, Update, timers, destroys.
        public static void Frame()
        {
            // Awake waits for the next frame, and Start runs even for a disabled behaviour. Unity
            // calls Awake when an active object's component is made, and calls Start only once the
            // behaviour is enabled.
            var fresh = Live<Behaviour>().Where(started.Add).ToList();
            fresh.ForEach(b => Send(b, "Awake"));
            fresh.ForEach(b => Send(b, "Start"));
            Each("FixedUpdate");
            Live<Rigidbody>().ForEach(body => body.Step());
            Triggers();
            Each("Update");
            foreach (Timer timer in timers.Where(t => t.due <= now + 1e-6).ToList())
            {
                float delay = -1f;
                Run(() => delay = timer.step());
                if (delay < 0f)
                    timers.Remove(timer);
                else
                    timer.due = now + delay;
            }
            foreach (var doom in doomed.Where(d => d.due <= now + 1e-6).ToList())
            {
                doomed.Remove(doom);
                doom.target.transform.parent?.children.Remove(doom.target.transform);
                Remove(doom.target);
            }
            now += Step;
        }

        static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Each(string message)
        {
            foreach (Behaviour behaviour in Live<Behaviour>())
                if (behaviour.enabled && started.Contains(behaviour))
                    Send(behaviour, message);
        }

        // Colliders are spheres of their radius; a pair of different roots, one a trigger, on layers
        // that are not ignored, touches while they overlap. A pair that ends because an object left
        // gets no exit.
        static void Triggers()
        {
            var colliders = Live<Collider>();
            var overlapping = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && Root(a.transform) != Root(b.transform)
                        && !Physics.ignored.Contains((a.gameObject.layer, b.gameObject.layer))
                        && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        overlapping.Add((a, b));
                }
            foreach (var pair in overlapping.Except(touching))
                Touch(pair, "OnTriggerEnter");
            foreach (var pair in touching.Except(overlapping))
                if (colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2))
                    Touch(pair, "OnTriggerExit");
            touching = overlapping;
        }

        static Transform Root(Transform transform) => transform.parent == null ? transform : Root(transform.parent);

        static void Touch((Collider a, Collider b) pair, string message)
        {
            pair.a.gameObject.components.ToList().ForEach(c => Send(c, message, pair.b));
            pair.b.gameObject.components.ToList().ForEach(c => Send(c, message, pair.a));
        }

        // Messages are found by name, private ones included; one that fails is printed.
        internal static void Send(Component component, string message, params object[] args)
        {
            var key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = key.Item1.GetMethod(message, Any);
            if (method != null)
                Run(() => method.Invoke(component, args));
        }

        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
            }
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Func<float> step)
        {
            timers.Add(new Timer { owner = owner, due = now + delay, step = step });
        }

        internal static void Destroy(GameObject target, float delay)
        {
            doomed.Add((target, now + delay));
        }

        static void Remove(GameObject target)
        {
            objects.Remove(target);
            timers.RemoveAll(t => t.owner.gameObject == target);
            target.transform.children.ForEach(child => Remove(child.gameObject));
        }
    }
}

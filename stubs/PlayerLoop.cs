// Stand-in for the engine's player loop, time, input and log, plus the few calls a host needs to
// play a scene: run Start, play frames of 1/50 s, feed the mouse and clear the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 50f;
        public const float FixedStep = 1f / 50f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(Object target, float delay)> pendingDestroys = new List<(Object, float)>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, int frame, float wakeAt)> routines =
            new List<(MonoBehaviour, IEnumerator, int, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int frameCount;
        private static float now;

        public static IReadOnlyList<GameObject> Objects => objects;

        // Start runs once for each enabled behaviour on an active object, before its first Update.
        public static void RunStarts()
        {
            foreach (var behaviour in Live(false).Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
        }

        public static void Play(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            RunStarts();
            // Exactly one FixedUpdate runs per frame whenever timeScale is above zero, so a slowed
            // scale still gets one fixed step each frame; Unity runs fixed steps as scaled time
            // builds up, fewer per frame at a lower scale.
            if (Time.timeScale > 0f)
            {
                Time.delta = FixedStep;
                foreach (var behaviour in Live(true)) Send(behaviour, "FixedUpdate");
            }
            Time.delta = FrameTime * Time.timeScale;
            now += Time.delta;
            foreach (var behaviour in Live(true)) Send(behaviour, "Update");
            ResumeRoutines();
            foreach (var behaviour in Live(true)) Send(behaviour, "LateUpdate");
            for (int i = 0; i < pendingDestroys.Count; i++)
            {
                pendingDestroys[i] = (pendingDestroys[i].target, pendingDestroys[i].delay - Time.delta);
            }
            foreach (var pending in pendingDestroys.Where(p => p.delay <= 1e-4f).ToList())
            {
                pendingDestroys.Remove(pending);
                DestroyNow(pending.target);
            }
            Input.down = Input.up = false;
        }

        // The left mouse button goes down or up for the next frame; Mouse X holds until moved again.
        public static void Press() => Input.down = true;
        public static void Release() => Input.up = true;
        public static void MoveMouse(float x) => Input.mouseX = x;

        public static void Clear()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            pendingDestroys.Clear();
            routines.Clear();
            Time.timeScale = 1f;
            Time.delta = now = 0f;
            frameCount = 0;
            Input.down = Input.up = false;
            Input.mouseX = 0f;
        }

        internal static void Destroy(Object target, float delay) => pendingDestroys.Add((target, delay));

        internal static void AwakeTree(GameObject g)
        {
            foreach (var component in g.components.ToList()) Awake(component);
            foreach (Transform child in g.transform)
            {
                if (child.gameObject.activeSelf) AwakeTree(child.gameObject);
            }
        }

        /// <summary>
        /// Only Awake is sent; OnEnable, which Unity calls right after Awake on an enabled
        /// behaviour, is never sent by this stub.
        /// </summary>
        internal static void Awake(Component component)
        {
            if (component.awoken) return;
            component.awoken = true;
            Send(component, "Awake");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Advance(owner, routine);

        // Messages are found by name at any visibility; an exception is logged and the frame goes on.
        private static void Send(Component target, string message)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (Type t = key.Item1; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            try
            {
                method?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError($"{target.GetType().Name}.{message}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }

        private static List<Behaviour> Live(bool onlyStarted) => objects.ToList()
            .Where(g => !g.destroyed && g.activeInHierarchy)
            .SelectMany(g => g.components.ToList())
            .OfType<Behaviour>()
            .Where(b => b.enabled && !b.destroyed && (b.started || !onlyStarted))
            .ToList();

        private static void ResumeRoutines()
        {
            foreach (var entry in routines.ToList())
            {
                if (entry.frame >= frameCount || now < entry.wakeAt) continue;
                routines.Remove(entry);
                if (entry.owner != null && entry.owner.gameObject.activeInHierarchy) Advance(entry.owner, entry.routine);
            }
        }

        // Runs the routine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.
        private static void Advance(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.LogError($"{owner.GetType().Name} coroutine: {e.GetType().Name}: {e.Message}");
                return;
            }
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
            routines.Add((owner, routine, frameCount, now + wait));
        }

        /// <summary>
        /// Sends no OnDisable or OnDestroy, which Unity calls on destroyed components, and a
        /// Transform target is ignored silently, where Unity logs an error.
        /// </summary>
        private static void DestroyNow(Object target)
        {
            if (target is Component component && !(target is Transform))
            {
                component.owner.components.Remove(component);
                component.destroyed = true;
            }
            else if (target is GameObject g && !g.destroyed)
            {
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                g.transform.Attach(null);
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
        }
    }

    public static class Time
    {
        internal static float delta;

        public static float deltaTime => delta;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        internal static bool down, up;
        internal static float mouseX;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// Any other axis name gives 0 here, while Unity throws for a name not set up in its input
        /// settings and reads real input for the rest.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}

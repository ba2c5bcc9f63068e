// Stand-in for the Unity engine, not the engine: the frame loop and coroutines. Engine is the
// stand-in's own API, through which the host builds scenes, presses the screen and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Holds the current scene's objects and runs them one frame at a time.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(float time, MonoBehaviour target, string method)> invokes = new();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string sceneName;
        internal static string pendingScene;
        internal static int frameCount;

        /// <summary>
        /// The current scene's objects, active or not; prefabs are not among them.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// The builder creates the objects that the named scene holds.
        /// </summary>
        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        /// <summary>
        /// Keeps a prefab, with its children, out of the loop; its copies are in the scene.
        /// </summary>
        public static void MarkPrefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                MarkPrefab(child.gameObject);
            }
        }

        /// <summary>
        /// Button 0 goes down at this screen position, or up, in the next frame.
        /// </summary>
        public static void Press(Vector3 position)
        {
            Input.mousePosition = position;
            Input.down = true;
        }

        public static void Release() => Input.up = true;

        /// <summary>
        /// Loads a scene asked for since the last frame, then runs one frame of the given length:
        /// Start, FixedUpdate, Update, due Invokes and coroutines, LateUpdate.
        /// </summary>
        public static void Frame(float seconds)
        {
            if (pendingScene != null)
            {
                objects.Clear();
                coroutines.Clear();
                invokes.Clear();
                sceneName = pendingScene;
                pendingScene = null;
                builders[sceneName]();
            }
            Time.deltaTime = seconds;
            Time.time += seconds;
            frameCount++;
            foreach (MonoBehaviour behaviour in Behaviours().Where(item => !item.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            }
            Each("FixedUpdate");
            Each("Update");
            foreach (var invoke in invokes.Where(item => item.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                Call(invoke.target, invoke.method, null);
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                coroutine.Step();
            }
            coroutines.RemoveAll(item => item.done);
            Each("LateUpdate");
            Input.down = false;
            Input.up = false;
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(item => item.activeInHierarchy).SelectMany(item => item.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, method, null);
                }
            }
        }

        /// <summary>
        /// Calls a method, private or not, if the target has it, with the argument if it takes one.
        /// </summary>
        internal static object Call(object target, string method, object argument)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return info?.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void StopCoroutines(Transform root)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                for (Transform item = coroutine.owner.transform; item != null; item = item.parent)
                {
                    coroutine.done |= item == root;
                }
            }
        }
    }

    /// <summary>
    /// A running routine; it yields null for the next frame, WaitForSeconds, or another Coroutine
    /// to wait until that one ends.
    /// </summary>
    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        private float resumeAt;
        private Coroutine waitFor;
        private int steppedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            if (done || steppedFrame == Engine.frameCount || Time.time < resumeAt || (waitFor != null && !waitFor.done))
            {
                return;
            }
            steppedFrame = Engine.frameCount;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            waitFor = routine.Current as Coroutine;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool down;
        internal static bool up;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;

        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }
}

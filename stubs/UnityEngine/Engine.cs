// Stand-in for the Unity engine (the object registry, lifecycle messages, coroutine and Invoke
// scheduling, deferred Destroy and scene loads), written for this project; not Unity's code.
// Host is its public face.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class Invocation
        {
            public MonoBehaviour Owner;
            public MethodInfo Method;
            public float Remaining;
            public float RepeatRate; // < 0: once
            public int Frame;
            public bool Cancelled;
        }

        // Float tolerance for timers counted down with deltaTime.
        private const float Epsilon = 1e-4f;

        internal static readonly List<GameObject> SceneRoots = new List<GameObject>();
        internal static readonly List<GameObject> DontDestroyRoots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> Invocations = new List<Invocation>();
        private static readonly List<Object> PendingDestroys = new List<Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> Methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int Frame;
        internal static string PendingScene;
        internal static string ActiveScene = "";

        // Identity, not Object.Equals (a destroyed object equals null).
        internal static int IndexOf(IList list, object item)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (ReferenceEquals(list[i], item))
                {
                    return i;
                }
            }
            return -1;
        }

        internal static bool Remove(IList list, object item)
        {
            int index = IndexOf(list, item);
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
            return index >= 0;
        }

        internal static List<GameObject> AllRoots()
        {
            return SceneRoots.Concat(DontDestroyRoots).Where(go => !go._destroyed).ToList();
        }

        internal static Component CreateComponent(Type type, GameObject owner)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component._gameObject = owner;
            owner._components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Behaviours.Add(behaviour);
            }
            return component;
        }

        // Parameterless (or one bool) instance method of any access, most-derived declaration first.
        internal static MethodInfo FindMethod(Type type, string name, bool boolArgument = false)
        {
            var key = (type, name, boolArgument ? 1 : 0);
            if (!Methods.TryGetValue(key, out MethodInfo method))
            {
                Type[] parameters = boolArgument ? new[] { typeof(bool) } : Type.EmptyTypes;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(name, flags, null, parameters, null);
                }
                Methods[key] = method;
            }
            return method;
        }

        internal static void Send(MonoBehaviour behaviour, string message, object[] args = null)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), message, args != null);
            if (method == null)
            {
                return;
            }
            object result;
            try
            {
                result = method.Invoke(behaviour, args);
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                return;
            }
            if (message == "Start" && result is IEnumerator routine)
            {
                behaviour.StartCoroutine(routine);
            }
        }

        // Brings a behaviour's Awake / OnEnable / OnDisable in line with its object's state.
        internal static void UpdateState(MonoBehaviour behaviour)
        {
            if (behaviour._destroyed)
            {
                return;
            }
            GameObject go = behaviour.gameObject;
            if (go.activeInHierarchy && !behaviour._awoken)
            {
                behaviour._awoken = true;
                Send(behaviour, "Awake");
            }
            bool shouldBeEnabled = behaviour.isActiveAndEnabled && behaviour._awoken;
            if (shouldBeEnabled && !behaviour._onEnableCalled)
            {
                behaviour._onEnableCalled = true;
                Send(behaviour, "OnEnable");
            }
            else if (!shouldBeEnabled && behaviour._onEnableCalled)
            {
                behaviour._onEnableCalled = false;
                Send(behaviour, "OnDisable");
            }
            if (!go.activeInHierarchy)
            {
                StopCoroutines(behaviour);
            }
        }

        // After the flags of a subtree changed: every behaviour in hierarchy order.
        internal static void Refresh(GameObject root)
        {
            foreach (MonoBehaviour behaviour in SubtreeBehaviours(root))
            {
                UpdateState(behaviour);
            }
        }

        private static List<GameObject> Subtree(GameObject root)
        {
            var result = new List<GameObject> { root };
            for (int i = 0; i < result.Count; i++)
            {
                // Depth-first, pre-order.
                result.InsertRange(i + 1, result[i].transform._children.Select(t => t.gameObject));
            }
            return result;
        }

        private static List<MonoBehaviour> SubtreeBehaviours(GameObject root)
        {
            return Subtree(root).SelectMany(go => go._components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void StopCoroutines(MonoBehaviour behaviour)
        {
            foreach (Coroutine coroutine in Coroutines)
            {
                if (ReferenceEquals(coroutine._owner, behaviour))
                {
                    coroutine._done = true;
                }
            }
        }

        // Runs a coroutine until its next yield.
        internal static void Resume(Coroutine coroutine)
        {
            while (!coroutine._done)
            {
                IEnumerator top = coroutine._stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    coroutine._done = true;
                    return;
                }
                if (!moved)
                {
                    coroutine._stack.Pop();
                    coroutine._done = coroutine._stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    coroutine._stack.Push(nested);
                    continue;
                }
                // Any yielded value that is neither an IEnumerator nor a WaitForSeconds waits
                // exactly one Step, whatever its type. Unity gives some yield instructions their
                // own timing, for example WaitForEndOfFrame, which resumes at the end of the same
                // frame.
                coroutine._wait = top.Current is WaitForSeconds wait ? wait._seconds : 0f;
                coroutine._frame = Frame;
                return;
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!PendingDestroys.Any(o => ReferenceEquals(o, obj)))
            {
                PendingDestroys.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> objects = Subtree(go);
                List<MonoBehaviour> behaviours = SubtreeBehaviours(go);
                foreach (MonoBehaviour behaviour in behaviours.Where(b => b._onEnableCalled))
                {
                    behaviour._onEnableCalled = false;
                    Send(behaviour, "OnDisable");
                }
                foreach (MonoBehaviour behaviour in behaviours.Where(b => b._awoken && !b._destroyed))
                {
                    Send(behaviour, "OnDestroy");
                }
                go.transform.Detach();
                foreach (GameObject o in objects)
                {
                    o._destroyed = true;
                    o._components.ForEach(c => c._destroyed = true);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour behaviour)
                {
                    if (behaviour._onEnableCalled)
                    {
                        behaviour._onEnableCalled = false;
                        Send(behaviour, "OnDisable");
                    }
                    if (behaviour._awoken)
                    {
                        Send(behaviour, "OnDestroy");
                    }
                }
                Remove(component.gameObject._components, component);
                component._destroyed = true;
            }
            else
            {
                obj._destroyed = true;
            }
        }

        private static void ProcessDestroys()
        {
            while (PendingDestroys.Count > 0)
            {
                Object[] batch = PendingDestroys.ToArray();
                PendingDestroys.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void Step(float deltaTime)
        {
            // A frame passes only when the host calls Step, and time advances by whatever
            // deltaTime the host passes in. Unity measures the frame time itself.
            Frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Behaviours.RemoveAll(b => b._destroyed);

            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                if (!behaviour._started && behaviour._awoken && behaviour.isActiveAndEnabled)
                {
                    behaviour._started = true;
                    Send(behaviour, "Start");
                }
            }
            SendToStarted("Update");

            foreach (Coroutine coroutine in Coroutines.ToArray())
            {
                if (coroutine._done || coroutine._frame == Frame)
                {
                    continue;
                }
                if (coroutine._owner._destroyed || !coroutine._owner.gameObject.activeInHierarchy)
                {
                    coroutine._done = true;
                    continue;
                }
                coroutine._wait -= deltaTime;
                if (coroutine._wait <= Epsilon)
                {
                    Resume(coroutine);
                }
            }
            Coroutines.RemoveAll(c => c._done);

            foreach (Invocation invocation in Invocations.ToArray())
            {
                if (invocation.Owner._destroyed)
                {
                    invocation.Cancelled = true;
                }
                // Paused while the object is inactive.
                if (invocation.Cancelled || invocation.Frame == Frame || !invocation.Owner.gameObject.activeInHierarchy)
                {
                    continue;
                }
                invocation.Remaining -= deltaTime;
                if (invocation.Remaining > Epsilon)
                {
                    continue;
                }
                if (invocation.RepeatRate < 0f)
                {
                    invocation.Cancelled = true;
                }
                else
                {
                    invocation.Remaining += invocation.RepeatRate;
                }
                try
                {
                    invocation.Method.Invoke(invocation.Owner, null);
                }
                catch (Exception e)
                {
                    Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                }
            }
            Invocations.RemoveAll(i => i.Cancelled);

            SendToStarted("LateUpdate");
            ProcessDestroys();

            if (PendingScene != null)
            {
                string scene = PendingScene;
                PendingScene = null;
                foreach (GameObject root in SceneRoots.ToArray())
                {
                    DestroyNow(root);
                }
                ActiveScene = scene;
                if (Host.SceneBuilder == null)
                {
                    Debug.LogError("LoadScene(" + scene + "): Host.SceneBuilder is not set.");
                }
                else
                {
                    Host.SceneBuilder(scene);
                }
            }
        }

        private static void SendToStarted(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                if (behaviour._started && behaviour.isActiveAndEnabled)
                {
                    Send(behaviour, message);
                }
            }
        }

        // Application messages reach awoken behaviours on active objects.
        internal static void Broadcast(string message, object[] args)
        {
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                if (!behaviour._destroyed && behaviour._awoken && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, message, args);
                }
            }
        }

        internal static void Reset()
        {
            foreach (GameObject root in AllRoots())
            {
                DestroyNow(root);
            }
            SceneRoots.Clear();
            DontDestroyRoots.Clear();
            Behaviours.Clear();
            Coroutines.Clear();
            Invocations.Clear();
            PendingDestroys.Clear();
            PendingScene = null;
            ActiveScene = "";
            Frame = 0;
            Time.deltaTime = 0f;
            Time.time = 0f;
        }
    }
}

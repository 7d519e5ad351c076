// Stand-in for the game engine (Unity): the part of the engine that runs scripts. The host calls
// Frame (or Advance) to run frames; life-cycle messages go to scripts by method name, private
// methods included, as the engine sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> liveObjects = new List<GameObject>();
        private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Runs one frame of dt seconds: pending Starts, then Updates, then coroutines, then a
        /// scene load asked for during the frame.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.realtimeSinceStartup += dt;
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (behaviour.awoken && !behaviour.started && IsRunning(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            // Unity follows Update with LateUpdate in every frame and sends FixedUpdate on its own
            // clock; this stub sends neither, so only Start, Update and coroutines run in a frame.
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (behaviour.started && IsRunning(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
                {
                    if (!behaviour.destroyed && IsRunning(behaviour))
                    {
                        Step(coroutine);
                    }
                }
                behaviour.coroutines.RemoveAll(c => c.done);
            }
            SceneManagement.SceneManager.LoadPendingScene();
        }

        /// <summary>
        /// Runs frames of dt seconds until the given time has passed.
        /// </summary>
        public static void Advance(float seconds, float dt = 0.1f)
        {
            for (float passed = 0f; passed < seconds - 0.0001f; passed += dt)
            {
                Frame(dt);
            }
        }

        /// <summary>
        /// Sends a message by name to every live script on an active object, as the engine sends
        /// OnApplicationQuit and the networking sends its callbacks.
        /// </summary>
        public static void Broadcast(string methodName, params object[] args)
        {
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, methodName, args);
                }
            }
        }

        /// <summary>
        /// As the engine quits: OnApplicationQuit to every script, then every object is destroyed.
        /// </summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            DestroyAll();
        }

        public static void Pause(bool pause)
        {
            Broadcast("OnApplicationPause", pause);
        }

        /// <summary>
        /// Destroys every object and sets the clocks back to zero (a fresh start of the engine).
        /// </summary>
        public static void Reset()
        {
            DestroyAll();
            Time.time = 0f;
            Time.realtimeSinceStartup = 0f;
            Time.deltaTime = 0f;
            SceneManagement.SceneManager.Reset();
        }

        private static void DestroyAll()
        {
            foreach (GameObject go in liveObjects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null)
                {
                    DestroyGameObject(go);
                }
            }
        }

        internal static void Awake(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        /// <summary>
        /// Unity sends OnEnable and OnDisable as objects turn on and off; this stub sends neither,
        /// only Awake the first time a script becomes active, and it stops coroutines on
        /// deactivation.
        /// </summary>
        internal static void OnActiveChanged(GameObject go, bool active)
        {
            foreach (GameObject member in Hierarchy(go))
            {
                foreach (Component component in member.components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour == null)
                    {
                        continue;
                    }
                    if (active && member.activeInHierarchy)
                    {
                        Awake(behaviour);
                    }
                    else if (!active)
                    {
                        behaviour.StopAllCoroutines();
                    }
                }
            }
        }

        /// <summary>
        /// The hierarchy goes at once here, while Unity's Object.Destroy waits until the end of the
        /// current frame, so in this stub a destroyed object already equals null on the very next
        /// line.
        /// </summary>
        internal static void DestroyGameObject(GameObject go)
        {
            foreach (GameObject member in Hierarchy(go))
            {
                foreach (Component component in member.components.ToArray())
                {
                    DestroyComponent(component);
                }
                member.destroyed = true;
                liveObjects.Remove(member);
            }
            go.transform.SetParent(null);
        }

        internal static void DestroyComponent(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                behaviour.StopAllCoroutines();
                if (behaviour.awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        /// <summary>
        /// Resumes a coroutine: null waits a frame, WaitForSeconds waits that much frame time, and
        /// a nested IEnumerator runs inside it.
        /// </summary>
        internal static void Step(Coroutine coroutine)
        {
            if (coroutine.done || Time.time < coroutine.resumeAt)
            {
                return;
            }
            while (coroutine.stack.Count > 0)
            {
                IEnumerator top = coroutine.stack.Peek();
                if (!top.MoveNext())
                {
                    coroutine.stack.Pop();
                    continue;
                }
                if (coroutine.done)
                {
                    return;
                }
                if (top.Current is IEnumerator nested)
                {
                    coroutine.stack.Push(nested);
                    continue;
                }
                if (top.Current is WaitForSeconds wait)
                {
                    coroutine.resumeAt = Time.time + wait.seconds - 0.0001f;
                }
                return;
            }
            coroutine.done = true;
        }

        internal static void Send(MonoBehaviour behaviour, string methodName, params object[] args)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), methodName, args.Length);
            if (method != null)
            {
                try
                {
                    method.Invoke(behaviour, args);
                }
                catch (TargetInvocationException e)
                {
                    // The engine logs an exception thrown by a script and goes on with the frame.
                    Debug.LogError(e.InnerException);
                }
            }
        }

        private static MethodInfo FindMethod(Type type, string methodName, int argCount)
        {
            string key = type.FullName + "." + methodName + "/" + argCount;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == methodName && method.GetParameters().Length == argCount)
                    {
                        found = method;
                        break;
                    }
                }
            }
            methodCache[key] = found;
            return found;
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> result = new List<MonoBehaviour>();
            foreach (GameObject go in liveObjects.ToArray())
            {
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        result.Add(behaviour);
                    }
                }
            }
            return result;
        }

        internal static List<GameObject> Hierarchy(GameObject go)
        {
            List<GameObject> result = new List<GameObject> { go };
            for (int i = 0; i < result.Count; i++)
            {
                foreach (Transform child in result[i].transform.children)
                {
                    result.Add(child.gameObject);
                }
            }
            return result;
        }
    }
}

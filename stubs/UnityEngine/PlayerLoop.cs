// Stand-in for Unity's player loop: the host builds each level's objects and drives frames, keys and contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float rate;
        }

        public static float frameTime = 0.02f;
        public static string[] levels;
        public static Action<int> buildLevel;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static KeyCode key;
        internal static int levelToLoad = -1;
        internal static readonly List<Invocation> invocations = new List<Invocation>();
        static double time;

        internal static void Schedule(MonoBehaviour target, string method, float delay, float rate)
        {
            invocations.Add(new Invocation { target = target, method = method, due = time + delay, rate = rate });
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            StartAll();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.enabled && behaviour.gameObject.activeSelf)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Invocation invocation in invocations.ToArray())
            {
                if (invocation.due > time + 1e-6)
                {
                    continue;
                }
                if (invocation.rate > 0)
                {
                    invocation.due += invocation.rate;
                }
                else
                {
                    invocations.Remove(invocation);
                }
                Send(invocation.target, invocation.method);
            }
            key = KeyCode.None;
            if (levelToLoad >= 0)
            {
                objects.Clear();
                invocations.Clear();
                Application.loadedLevel = levelToLoad;
                levelToLoad = -1;
                buildLevel(Application.loadedLevel);
                StartAll();
            }
        }

        public static void Touch(GameObject a, GameObject b, string message)
        {
            Collider colliderA = a.GetComponent<Collider>(), colliderB = b.GetComponent<Collider>();
            // Any two enabled colliders exchange the message here; Unity also needs a trigger
            // collider and a Rigidbody on one side.
            if (colliderA == null || colliderB == null || !colliderA.enabled || !colliderB.enabled)
            {
                return;
            }
            foreach (MonoBehaviour script in a.components.OfType<MonoBehaviour>())
            {
                Send(script, message, colliderB);
            }
            foreach (MonoBehaviour script in b.components.OfType<MonoBehaviour>())
            {
                Send(script, message, colliderA);
            }
        }

        static void StartAll()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                // Only the object's active flag is checked, so a disabled script still gets Start;
                // Unity waits until the script is enabled.
                if (!behaviour.started && behaviour.gameObject.activeSelf)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        static void Send(MonoBehaviour target, string method, params object[] args)
        {
            MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null)
            {
                found.Invoke(target, args);
            }
        }
    }
}

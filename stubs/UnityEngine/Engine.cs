// Stand-in for the Unity engine, which is not on these machines: the host's side of it, which
// loads scenes and steps frames. The engine has no such class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The host registers a builder for each scene name.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        public static bool quit;
        internal static string pending;
        static float time;
        internal static readonly List<(IEnumerator routine, MonoBehaviour owner, string name, float resumeAt)> routines = new List<(IEnumerator, MonoBehaviour, string, float)>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Drops every object and coroutine and has the scene's builder make the new scene.
        /// </summary>
        public static void Load(string name)
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            pending = null;
            scene = name;
            scenes[name]();
            Console.WriteLine("scene " + name);
        }

        /// <summary>
        /// Only Start, Update and the trigger and collision messages are ever called here; Awake,
        /// OnEnable, FixedUpdate and LateUpdate never run, unlike in Unity.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Live(behaviour) && !behaviour.started)
                {
                    Begin(behaviour);
                }
            }
            Physics();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Live(behaviour))
                {
                    if (!behaviour.started)
                    {
                        Begin(behaviour);
                    }
                    Call(behaviour, "Update", null);
                }
            }
            // Coroutines of a deactivated object still resume here, whereas Unity stops them when
            // the object is deactivated.
            foreach (var waiting in routines.ToList())
            {
                if (waiting.resumeAt <= time)
                {
                    routines.Remove(waiting);
                    Resume(waiting.routine, waiting.owner, waiting.name);
                }
            }
            Input.keys.Clear();
            Input.buttons.Clear();
            if (pending != null)
            {
                Load(pending);
            }
        }

        internal static void Resume(IEnumerator routine, MonoBehaviour owner, string name)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, owner, name, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
            }
        }

        /// <summary>
        /// Calls a message by name, private ones too; a behaviour without it is skipped.
        /// </summary>
        internal static object Call(MonoBehaviour behaviour, string message, object argument)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] arguments = argument == null ? null : new[] { argument };
            return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeSelf;

        static void Begin(MonoBehaviour behaviour)
        {
            behaviour.started = true;
            Call(behaviour, "Start", null);
        }

        /// <summary>
        /// Every overlapping pair reports, with no Rigidbody2D needed as Unity requires. Solid
        /// pairs get only OnCollisionEnter2D here, never Stay or Exit as Unity sends.
        /// </summary>
        static void Physics()
        {
            List<Collider2D> colliders = objects.SelectMany(o => o.components).OfType<Collider2D>().ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool overlap = a.gameObject.activeSelf && b.gameObject.activeSelf
                        && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
                    if (overlap && touching.Add((a, b)))
                    {
                        if (trigger)
                        {
                            Send(a, b, "OnTriggerEnter2D", b, a);
                        }
                        else
                        {
                            Send(a, b, "OnCollisionEnter2D", new Collision2D { collider = b }, new Collision2D { collider = a });
                        }
                    }
                    else if (overlap && trigger)
                    {
                        Send(a, b, "OnTriggerStay2D", b, a);
                    }
                    else if (!overlap && touching.Remove((a, b)) && trigger)
                    {
                        Send(a, b, "OnTriggerExit2D", b, a);
                    }
                }
            }
        }

        // Every MonoBehaviour on both objects hears of it, enabled or not.
        static void Send(Collider2D a, Collider2D b, string message, object toA, object toB)
        {
            foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>())
            {
                Call(behaviour, message, toA);
            }
            foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>())
            {
                Call(behaviour, message, toB);
            }
        }
    }
}

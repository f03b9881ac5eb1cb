// Stand-in for the Unity engine, not Unity itself: the host's part, which runs the scene's scripts
// frame by frame, loads scenes through a builder the host gives, and sets serialized fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Called with the scene's name when a LoadScene takes effect, to build that scene's objects.
        public static Action<string> buildScene;
        public static string sceneName { get; private set; }

        internal static readonly List<GameObject> scene = new();
        internal static readonly List<Object> destroyQueue = new();
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new();
        internal static string sceneToLoad;
        internal static float time;
        private static float fixedTime;
        private static HashSet<(Collider2D, Collider2D)> touching = new();

        // An object outside the scene, to be instantiated as a prefab is.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        // Sets a serialized field, private or not, by name, as a scene load does.
        public static T Set<T>(this T target, string field, object value) where T : Object
        {
            target.GetType().GetField(field, Members).SetValue(target, value);
            return target;
        }

        // Reads a serialized field by name, as the inspector shows it.
        public static T Get<T>(this Object target, string field)
        {
            return (T)target.GetType().GetField(field, Members).GetValue(target);
        }

        /// <summary>
        /// Unlike Unity, which sends Awake as soon as a component is added to an active object,
        /// this stub sends it at the start of the next frame. Triggers are checked after LateUpdate
        /// rather than in the physics step.
        /// </summary>
        public static void Frame(int count = 1)
        {
            for (int n = 0; n < count; n++)
            {
                time += Time.deltaTime;
                foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken && !b.started))
                {
                    b.started = true;
                    Send(b, "Start");
                }
                for (fixedTime += Time.deltaTime; fixedTime > Time.fixedDeltaTime * 0.999f; fixedTime -= Time.fixedDeltaTime)
                {
                    SendAll("FixedUpdate");
                }
                SendAll("Update");
                SendAll("LateUpdate");
                foreach (var due in invokes.Where(i => i.time <= time + 1e-4f).ToList())
                {
                    invokes.Remove(due);
                    if (!due.behaviour.gameObject.destroyed)
                    {
                        Send(due.behaviour, due.method);
                    }
                }
                Triggers();
                EndFrame();
            }
        }

        public static void Reset()
        {
            scene.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            touching.Clear();
            sceneToLoad = null;
            sceneName = null;
            buildScene = null;
            time = 0;
            fixedTime = 0;
            Time.deltaTime = 0.02f;
            Time.fixedDeltaTime = 0.02f;
            PlayerPrefs.DeleteAll();
            InputSystem.InputSystem.actions = new();
        }

        internal static List<GameObject> Active()
        {
            return scene.Where(go => go.activeSelf).ToList();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void SendAll(string method)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
            {
                Send(b, method);
            }
        }

        private static void Send(MonoBehaviour b, string method, params object[] args)
        {
            // An exception from a script's method leaves the whole frame at once, while Unity logs
            // it and goes on with the other scripts.
            b.GetType().GetMethod(method, Members)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Enter and exit go to both objects of a pair, one a trigger, whose boxes start or stop overlapping.
        private static void Triggers()
        {
            List<Collider2D> colliders = Active().SelectMany(go => go.components.OfType<Collider2D>()).ToList();
            HashSet<(Collider2D, Collider2D)> now = new();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching))
            {
                Tell(a, b, "OnTriggerEnter2D");
            }
            foreach (var (a, b) in touching.Except(now))
            {
                Tell(a, b, "OnTriggerExit2D");
            }
            touching = now;
        }

        private static void Tell(Collider2D a, Collider2D b, string method)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(m, method, b);
            }
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(m, method, a);
            }
        }

        // OnDestroy goes to the behaviours that have woken.
        private static void Unload(GameObject go)
        {
            go.destroyed = true;
            go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList().ForEach(b => Send(b, "OnDestroy"));
        }

        private static void EndFrame()
        {
            foreach (GameObject go in destroyQueue.OfType<GameObject>())
            {
                Unload(go);
                scene.Remove(go);
            }
            destroyQueue.Clear();
            if (sceneToLoad == null)
            {
                return;
            }
            scene.ForEach(Unload);
            scene.Clear();
            invokes.Clear();
            touching.Clear();
            sceneName = sceneToLoad;
            sceneToLoad = null;
            buildScene?.Invoke(sceneName);
        }
    }
}

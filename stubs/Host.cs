// The host side of the Unity stand-in: what Unity itself does around the scripts. It keeps the scene, builds
// scenes by name, holds the player's keys and buttons, clicks UI buttons and runs one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandIn
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static List<(MonoBehaviour owner, float due, Action run)> invokes = new List<(MonoBehaviour, float, Action)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneToLoad;

        public static HashSet<string> held = new HashSet<string>();
        public static bool quit;
        public static string scene;

        public static IEnumerable<GameObject> Live() => objects.Where(o => o);

        //a fresh start: no objects, no scenes, time at zero
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            invokes.Clear();
            touching.Clear();
            scenes.Clear();
            held.Clear();
            quit = false;
            scene = sceneToLoad = null;
            Time.time = 0;
            Time.timeScale = 1;
        }

        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

        //every object not kept leaves, and the scene of that name is built
        public static void Load(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded");
                return;
            }
            foreach (GameObject o in objects.Where(o => !o.kept)) o.destroyed = true;
            objects.RemoveAll(o => o.destroyed);
            scene = sceneName;
            scenes[sceneName]();
        }

        //keeps the object out of the scene, as a prefab is, until Instantiate puts a copy in
        public static GameObject Prefab(GameObject original)
        {
            foreach (Transform t in original.GetComponentsInChildren<Transform>()) objects.Remove(t.gameObject);
            return original;
        }

        public static void Click(Button button)
        {
            if (button.enabled) button.onClick.listeners.ForEach(call => call());
        }

        public static void Frame()
        {
            Time.deltaTime = Time.timeScale / 60;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                fresh.ForEach(b => b.started = true);
                foreach (MonoBehaviour b in fresh) { Send(b, "Awake"); Send(b, "OnEnable"); }
                foreach (MonoBehaviour b in fresh) Send(b, "Start");
            }

            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled)) Send(b, "Update");

            foreach (Rigidbody rb in Live().SelectMany(o => o.GetComponents<Rigidbody>()).ToList())
            {
                rb.velocity += rb.force * Time.deltaTime;
                rb.force = Vector3.zero;
                rb.transform.position += rb.velocity * Time.deltaTime;
            }

            Triggers();

            foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.owner.gameObject) due.run();
            }

            foreach (GameObject o in destroyed)
                foreach (Transform t in o.GetComponentsInChildren<Transform>()) t.gameObject.destroyed = true;
            destroyed.Clear();
            objects.RemoveAll(o => o.destroyed);
            if (sceneToLoad != null)
            {
                string next = sceneToLoad;
                sceneToLoad = null;
                Load(next);
            }
        }

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        //OnTriggerEnter once per entry of a Rigidbody's collider into another, the trigger's object told first
        static void Triggers()
        {
            List<Collider> all = Live().SelectMany(o => o.GetComponents<Collider>()).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in all.Where(c => c.GetComponent<Rigidbody>() != null))
                foreach (Collider b in all.Where(c => c.gameObject != a.gameObject && Overlap(a, c)))
                {
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || !(a.isTrigger || b.isTrigger)) continue;
                    (Collider first, Collider second) = b.isTrigger ? (b, a) : (a, b);
                    foreach (MonoBehaviour m in first.gameObject.GetComponents<MonoBehaviour>()) Send(m, "OnTriggerEnter", second);
                    foreach (MonoBehaviour m in second.gameObject.GetComponents<MonoBehaviour>()) Send(m, "OnTriggerEnter", first);
                }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

        //calls the behaviour's method of that name, public or private, as Unity sends a message
        internal static void Send(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
        }

        //runs the coroutine to its next wait, and on from there when the wait is over
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime;
            invokes.Add((owner, Time.time + wait, () => Resume(owner, routine)));
        }
    }
}

// Stand-in for the Unity engine, not the engine itself: the frame that the host steps. It sends
// Awake, Start, Update and the trigger messages, resumes coroutines and carries out destroys and
// scene loads. There is no rendering and no physics beyond the overlap of box colliders.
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
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<Object, float> destroys = new Dictionary<Object, float>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> routines =
            new List<(MonoBehaviour, IEnumerator, float)>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Wake();
            foreach (MonoBehaviour behaviour in Behaviours(Active()).Where(b => b.enabled))
            {
                Send(behaviour, "Update");
            }
            ResumeCoroutines();
            Touch();
            Input.EndFrame();
            foreach (Object obj in destroys.Where(d => d.Value <= Time.time).Select(d => d.Key).ToList())
            {
                destroys.Remove(obj);
                Kill(obj);
            }
            SceneManager.LoadPending();
        }

        internal static List<GameObject> Active()
        {
            return objects.Where(obj => obj.activeInHierarchy).ToList();
        }

        internal static void ScheduleDestroy(Object obj, float dueAt)
        {
            destroys[obj] = destroys.TryGetValue(obj, out float earlier) ? Math.Min(earlier, dueAt) : dueAt;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, ResumeTime(routine)));
            }
        }

        internal static void Clear()
        {
            foreach (GameObject obj in objects.ToList())
            {
                Kill(obj);
            }
            destroys.Clear();
            routines.Clear();
            touching.Clear();
        }

        // Every new behaviour of an active object is woken before any is started.
        private static void Wake()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours(Active()).Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in fresh.Where(b => !b.awoken))
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                // Start goes to disabled behaviours as well, unlike Unity, which calls Start only
                // once a behaviour is enabled.
                foreach (MonoBehaviour behaviour in fresh)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        private static void ResumeCoroutines()
        {
            foreach (var entry in routines.ToList())
            {
                // Only a destroyed owner drops its coroutine, and one on an inactive object keeps
                // resuming. Unity, by contrast, stops a behaviour's coroutines when its object is
                // deactivated.
                if (entry.owner == null || entry.owner.gameObject == null)
                {
                    routines.Remove(entry);
                }
                else if (Time.time >= entry.resumeAt)
                {
                    routines.Remove(entry);
                    StartCoroutine(entry.owner, entry.routine);
                }
            }
        }

        private static float ResumeTime(IEnumerator routine)
        {
            return Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        // Enter on the first frame that two enabled box colliders overlap, Stay on each later one.
        private static void Touch()
        {
            // Any two enabled box colliders of active objects trade trigger messages, and no
            // OnTriggerExit is ever sent. Unity, by contrast, needs a trigger collider and a
            // rigidbody and sends Exit on separation.
            List<BoxCollider> boxes = Active().SelectMany(obj => obj.components.OfType<BoxCollider>())
                .Where(box => box.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (Overlap(boxes[i], boxes[j]))
                    {
                        string message = touching.Contains((boxes[i], boxes[j])) ? "OnTriggerStay" : "OnTriggerEnter";
                        now.Add((boxes[i], boxes[j]));
                        Behaviours(new[] { boxes[i].gameObject }).ForEach(b => Send(b, message, boxes[j]));
                        Behaviours(new[] { boxes[j].gameObject }).ForEach(b => Send(b, message, boxes[i]));
                    }
                }
            }
            touching = now;
        }

        private static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 gap = a.transform.position - b.transform.position;
            Vector3 reach = (a.size + b.size) * 0.5f;
            return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
        }

        private static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> owners)
        {
            return owners.SelectMany(obj => obj.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private static void Kill(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.components.ForEach(component => component.destroyed = true);
                for (int i = gameObject.transform.childCount - 1; i >= 0; i--)
                {
                    Kill(gameObject.transform.GetChild(i).gameObject);
                }
                gameObject.transform.parent = null;
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }
    }
}

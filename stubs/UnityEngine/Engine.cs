// The stand-in's frame loop, its own and not a Unity API: does what Unity's player loop does for
// one scene (Awake, Start, Update, coroutines) and clears the scene as a new scene load would.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        static List<(IEnumerator routine, double due, int frame)> coroutines = new List<(IEnumerator, double, int)>();
        static double clock;
        static int frame;

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            frame++;
            List<MonoBehaviour> live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            List<MonoBehaviour> fresh = live.Where(b => !b.started).ToList();
            // Awake waits for the first frame in which the object is active, unlike Unity, which
            // calls it when the component is added. Start here also runs on disabled behaviours,
            // which Unity holds back until they are enabled.
            foreach (MonoBehaviour behaviour in fresh)
            {
                behaviour.started = true;
                Call(behaviour, "Awake", null);
            }
            foreach (MonoBehaviour behaviour in fresh)
            {
                if (Call(behaviour, "Start", null) is IEnumerator routine)
                    behaviour.StartCoroutine(routine);
            }
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "Update", null);
            }
            // A coroutine waits at least one frame; the small margin absorbs the clock's rounding.
            foreach (var c in coroutines.ToList())
            {
                if (c.frame < frame && c.due <= clock + 1e-4 && coroutines.Remove(c))
                    Resume(c.routine);
            }
        }

        public static void Clear()
        {
            foreach (GameObject g in scene)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            scene.Clear();
            coroutines.Clear();
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
        }

        internal static object Call(MonoBehaviour behaviour, string name, object value)
        {
            MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] args = method?.GetParameters().Length > 0 ? new[] { value } : null;
            return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

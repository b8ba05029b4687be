// Stand-in for the Unity engine (this folder): the host side that the start program drives. It
// keeps the loaded objects, delivers messages, runs frames and coroutines, loads scenes and keeps
// the input of the current frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly Stopwatch clock = Stopwatch.StartNew();

        // The host builds the named scene's objects when it loads.
        public static Action<string> buildScene;
        public static string scene, requestedScene;
        public static bool quit;
        public static KeyCode? key;
        public static float[] click;

        public static double Now => clock.Elapsed.TotalSeconds;

        // A new launch: every object goes, kept or not.
        public static void Reset()
        {
            objects.ToList().ForEach(Object.DestroyImmediate);
            coroutines.Clear();
            requestedScene = null;
            quit = false;
        }

        public static void Frame()
        {
            for (bool again = true; again; )
            {
                foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
                foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
                {
                    b.started = true;
                    Send(b, "Start");
                }
                Broadcast("Update");
                Broadcast("OnGUI");
                foreach (var c in coroutines.ToList())
                {
                    if (!c.owner || Ready(c.routine.Current) && !c.routine.MoveNext())
                    {
                        coroutines.Remove(c);
                    }
                }
                key = null;
                click = null;
                again = requestedScene != null;
                if (again)
                {
                    scene = requestedScene;
                    requestedScene = null;
                    objects.Where(o => !o.kept).ToList().ForEach(Object.DestroyImmediate);
                    buildScene(scene);
                }
            }
        }

        static bool Ready(object wait) => wait is WaitForSeconds w ? Now >= w.until : !(wait is AsyncOperation a) || a.isDone;

        static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b)
                {
                    Send(b, message, args);
                }
            }
        }

        // Reaches the script's method of that name, private or not, as Unity's messages do.
        public static void Send(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
            {
                method.Invoke(target, args);
            }
        }
    }
}

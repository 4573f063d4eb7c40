// A stand-in for the Unity engine: the frame loop and scene loading that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // fills the scene of a build index
        public static Action<int> BuildScene;
        internal static double time;
        internal static int active;
        internal static int? load;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour b, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(MonoBehaviour b, IEnumerator e, double at)> coroutines = new List<(MonoBehaviour, IEnumerator, double)>();

        static List<T> All<T>() => objects.SelectMany(g => g.components).OfType<T>().ToList();

        // one frame
        public static void Step(float seconds)
        {
            time += seconds;
            foreach (var b in All<MonoBehaviour>().Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in All<MonoBehaviour>().Where(b => b.enabled && !b.started)) { b.started = true; Call(b, "Start"); }
            // Unlike Unity, where a Rigidbody2D falls under gravity by default and stops at
            // colliders, calling OnCollisionEnter2D itself, here velocity alone moves a body and
            // contacts arrive only by SendMessage.
            foreach (var body in All<Rigidbody2D>())
            {
                var p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * seconds, p.y + body.velocity.y * seconds, p.z);
            }
            foreach (var b in All<MonoBehaviour>().Where(b => b.enabled)) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.at <= time).ToList()) { invokes.Remove(i); Call(i.b, i.method); }
            foreach (var c in coroutines.Where(c => c.at <= time).ToList()) { coroutines.Remove(c); Resume(c.b, c.e); }
            foreach (var g in doomed) Remove(g);
            doomed.Clear();
            if (load is int index)
            {
                load = null;
                foreach (var g in objects.Where(g => !g.transform.parent && !g.kept).ToList()) Remove(g);
                active = index;
                BuildScene(index);
            }
            invokes.RemoveAll(i => !i.b);
            coroutines.RemoveAll(c => !c.b);
        }

        static void Remove(GameObject g)
        {
            if (g.destroyed) return;
            g.destroyed = true;
            objects.Remove(g);
            g.transform.parent = null;
            foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
        }

        // Unity logs what a script throws and goes on with the frame.
        internal static object Call(MonoBehaviour b, string method, object arg = null)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { return m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); return null; }
        }

        // runs a coroutine on to its next yield: after a WaitForSeconds, or next frame on any other value
        internal static void Resume(MonoBehaviour b, IEnumerator e)
        {
            if (e.MoveNext()) coroutines.Add((b, e, time + (e.Current is WaitForSeconds w ? w.seconds : 1e-6)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.active };

        // at the end of the frame
        public static void LoadScene(int sceneBuildIndex) => Engine.load = sceneBuildIndex;
    }
}

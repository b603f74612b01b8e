// A plain stand-in for the Unity engine, not the engine: the host's side of it (the live scene and one
// frame) and the static services that the scripts call. No rendering, no sound output, no collision
// response, no input smoothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        // The live scene: the objects that get messages and that Find sees. Prefabs are not in it.
        public static readonly List<GameObject> objects = new();
        internal static readonly List<(Object target, float at)> doomed = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new();
        internal static bool loading;

        // Takes an object and its children out of the live scene: a prefab, or a destroyed object.
        public static GameObject TakeOut(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children) TakeOut(child.gameObject);
            return gameObject;
        }

        // Empties the live scene, as loading a scene does at the end of its frame.
        public static void Clear()
        {
            objects.Clear();
            doomed.Clear();
            coroutines.Clear();
            loading = false;
        }

        public static void RunFrame(float seconds)
        {
            Time.time += seconds;
            foreach (Component component in Live().Where(c => !c.started))
            {
                component.started = true;
                component.Call("Start", null);
            }
            Send("FixedUpdate");
            Physics2D.Step(seconds);
            Send("Update");
            List<Component> live = Live();
            foreach (var coroutine in coroutines.Where(c => Time.time >= c.at || !live.Contains(c.owner)).ToList())
            {
                coroutines.Remove(coroutine);
                if (live.Contains(coroutine.owner)) Resume(coroutine.owner, coroutine.routine);
            }
            foreach (var dead in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(dead);
                if (dead.target is GameObject gameObject) TakeOut(gameObject);
                else if (dead.target is Component component) component.gameObject.components.Remove(component);
            }
            if (loading) Clear();
        }

        internal static List<Component> Live() => objects.SelectMany(g => g.components).ToList();

        static void Send(string message)
        {
            foreach (Component component in Live())
                if (component.started) component.Call(message, null);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();
        static HashSet<(Collider2D, Collider2D)> inside = new();

        public static void IgnoreLayerCollision(int layer1, int layer2) => ignored.Add(Pair(layer1, layer2));

        static (int, int) Pair(int layer1, int layer2) => (Math.Min(layer1, layer2), Math.Max(layer1, layer2));

        // Moves the bodies, then tells of circles that begin to touch and of colliders that leave a trigger's box.
        internal static void Step(float seconds)
        {
            List<Component> live = Engine.Live();
            foreach (Rigidbody2D body in live.OfType<Rigidbody2D>())
            {
                body.velocity = (body.velocity + body.force * seconds) * (1 / (1 + seconds * body.drag));
                body.angularVelocity = (body.angularVelocity + body.torque * seconds) / (1 + seconds * body.angularDrag);
                body.force = new Vector2(0, 0);
                body.torque = 0;
                body.transform.position += (Vector3)(body.velocity * seconds);
                body.transform.rotation = Quaternion.Euler(0, 0, body.transform.rotation.angle + body.angularVelocity * seconds);
            }
            List<Collider2D> colliders = live.OfType<Collider2D>().Where(c => !c.isTrigger).ToList();
            List<CircleCollider2D> circles = colliders.OfType<CircleCollider2D>().ToList();
            HashSet<(Collider2D, Collider2D)> nowTouching = new();
            for (int i = 0; i < circles.Count; i++)
                for (int j = i + 1; j < circles.Count; j++)
                {
                    CircleCollider2D a = circles[i], b = circles[j];
                    Vector3 apart = a.transform.position - b.transform.position;
                    float reach = a.radius + b.radius;
                    if (a.gameObject == b.gameObject || ignored.Contains(Pair(a.gameObject.layer, b.gameObject.layer))
                        || apart.x * apart.x + apart.y * apart.y >= reach * reach) continue;
                    nowTouching.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            touching = nowTouching;
            HashSet<(Collider2D, Collider2D)> nowInside = new();
            foreach (BoxCollider2D box in live.OfType<BoxCollider2D>().Where(b => b.isTrigger))
                foreach (Collider2D collider in colliders)
                {
                    Vector3 offset = collider.transform.position - box.transform.position;
                    if (Math.Abs(offset.x) <= box.size.x / 2 && Math.Abs(offset.y) <= box.size.y / 2) nowInside.Add((box, collider));
                }
            foreach (var (box, collider) in inside)
                if (!nowInside.Contains((box, collider)) && live.Contains(box) && live.Contains(collider))
                    box.gameObject.SendMessage("OnTriggerExit2D", collider);
            inside = nowInside;
        }
    }

    public enum KeyCode { Space, W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, LeftControl, Mouse0, Escape }

    public static class Input
    {
        // The keys that the host holds down in this frame.
        public static readonly HashSet<KeyCode> held = new();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetButton(string buttonName) =>
            buttonName == "Fire1" && (GetKey(KeyCode.LeftControl) || GetKey(KeyCode.Mouse0));

        public static float GetAxis(string axisName) =>
            axisName == "Horizontal" ? Held(KeyCode.D, KeyCode.RightArrow) - Held(KeyCode.A, KeyCode.LeftArrow)
            : axisName == "Vertical" ? Held(KeyCode.W, KeyCode.UpArrow) - Held(KeyCode.S, KeyCode.DownArrow)
            : 0;

        static float Held(KeyCode key, KeyCode other) => GetKey(key) || GetKey(other) ? 1 : 0;
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random generator = new();

        // Both ends included.
        public static float Range(float min, float max) => min + (max - min) * (generator.Next(16777217) / 16777216f);

        // The max excluded.
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // Set once the game asks to quit, for the host to read.
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene last asked for, for the host to read and clear; the live objects go at the end of the frame.
        public static string loadedScene;

        public static void LoadScene(string sceneName)
        {
            loadedScene = sceneName;
            Engine.loading = true;
        }
    }
}

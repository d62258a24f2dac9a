// A plain stand-in for the Unity engine, which can't be had here: the UnityEngine members that src/ calls,
// and the frame that Unity runs (Engine.Frame). Not the engine: no renderer, no real physics or sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        // The clone gets a copy of each component with its field values, as the engine copies a scene object.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var c in original.components)
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                copy.started = false;
                clone.components.Add(copy);
            }
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Removes the object at once and only if it is a GameObject, so a component passed
            // here stays; Unity also destroys components, and does so after the current update
            // loop.
            GameObject.world.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> world = new List<GameObject>();
        public List<Component> components = new List<Component>();
        public Transform transform = new Transform();
        public string tag;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            world.Add(this);
        }

        public static GameObject Find(string name)
        {
            return world.Find(o => o.activeSelf && o.name == name);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here; Unity calls it as the component is added.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;

        // Turns about the vertical axis only: the only turn the game makes.
        public void Rotate(float x, float y, float z)
        {
            rotation.eulerAngles.y += y;
        }

        // Moves along the object's own axes.
        public void Translate(float x, float y, float z)
        {
            float a = rotation.eulerAngles.y * MathF.PI / 180, sin = MathF.Sin(a), cos = MathF.Cos(a);
            position = position + new Vector3(x * cos + z * sin, y, z * cos - x * sin);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// A zero vector gives NaN components here; Unity returns a zero vector when the vector is
        /// too small to normalize.
        /// </summary>
        public Vector3 normalized => this * (1 / magnitude);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        List<GameObject> touching = new List<GameObject>();

        public void AddForce(float x, float y, float z, ForceMode mode)
        {
            AddForce(new Vector3(x, y, z), mode);
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity = velocity + force * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
        }

        // The physics step: gravity, a floor at height 0, and a contact within 1 unit.
        internal void Step()
        {
            velocity.y -= 9.81f * Time.deltaTime;
            var p = transform.position + velocity * Time.deltaTime;
            if (p.y < 0)
            {
                p.y = 0;
                velocity.y = 0;
            }
            transform.position = p;
            var near = GameObject.world.Where(o => o != gameObject && o.activeSelf && (o.GetComponent<Rigidbody>() != null || o.GetComponent<AI.NavMeshAgent>() != null) && (o.transform.position - p).magnitude < 1).ToList();
            foreach (var o in near.Except(touching))
                foreach (var c in gameObject.components.ToArray())
                    Engine.Send(c, "OnCollisionEnter", new Collision { gameObject = o });
            touching = near;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop; in Unity it turns false when a clip that does not
            // loop ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        // The stand-in's speaker: the clip's name on a line.
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine(clip.name);
        }
    }

    public class Camera : Behaviour
    {
    }

    public enum KeyCode { A, D, S, W, Space, Escape }

    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 in Update too; in Unity, deltaTime in Update is the varying frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Application
    {
        public static bool isPlaying = true;

        public static void Quit()
        {
            // Unity ignores Quit in the editor and keeps isPlaying read-only.
            isPlaying = false;
        }
    }

    // The frame Unity runs: Start once, FixedUpdate, the physics step, then Update, to each live component.
    public static class Engine
    {
        /// <summary>
        /// Ignores Behaviour.enabled, so a disabled component still gets Start, FixedUpdate and
        /// Update, unlike Unity.
        /// </summary>
        static IEnumerable<Component> Live() => GameObject.world.ToArray().SelectMany(o => o.components.ToArray())
            .Where(c => c.gameObject.activeSelf && GameObject.world.Contains(c.gameObject));

        public static void Frame()
        {
            foreach (var c in Live())
                Send(c, "FixedUpdate");
            foreach (var r in Live().OfType<Rigidbody>())
                r.Step();
            foreach (var c in Live())
                Send(c, "Update");
            Input.released.Clear();
        }

        public static void Send(Component c, string message, params object[] args)
        {
            if (!c.started)
            {
                c.started = true;
                Send(c, "Start");
            }
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;

        // Moves straight toward the destination at 3.5 units a second.
        void Update()
        {
            var d = destination - transform.position;
            float step = 3.5f * Time.deltaTime;
            transform.position = d.magnitude > step ? transform.position + d.normalized * step : destination;
        }
    }
}

namespace UnityEngine.SceneManagement
{
}

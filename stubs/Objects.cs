// A plain stand-in for the Unity engine, not the engine: its objects, components and the flat math that
// the scripts use (a rotation is an angle about z).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Models Unity's objects in a flat world. A game object owns a list of components and joins
    /// the live scene list when made. Instantiate deep-copies a hierarchy and remaps references
    /// into the copy. A transform derives its world position and angle from its parent chain.
    /// </summary>
    public class Object
    {
        // Clones the object with its children and components into the live scene; references inside the
        // original's hierarchy point at the clone's own parts.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var own = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, own);
            foreach (Component component in own.Values.OfType<Component>())
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object part && own.TryGetValue(part, out Object ownPart))
                            field.SetValue(component, ownPart);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> own)
        {
            var clone = (GameObject)original.MemberwiseClone();
            own[original] = clone;
            clone.components = original.components.Select(c => c.Clone(clone, own)).ToList();
            clone.transform = (Transform)own[original.transform];
            Engine.objects.Add(clone);
            foreach (Transform child in original.transform.children) Copy(child.gameObject, own).transform.parent = clone.transform;
            return clone;
        }

        // The object goes at the end of the frame in which t seconds have passed.
        public static void Destroy(Object obj, float t = 0f) => Engine.doomed.Add((obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; internal set; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);

        // Calls the method of that name, private ones too, on each component that has one.
        public void SendMessage(string methodName, object value = null)
        {
            // A component without the method is skipped silently in this stub. Unity's SendMessage
            // by default logs an error when no component on the object has the method.
            foreach (Component component in components.ToList()) component.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public override string ToString() => gameObject.name + " (" + GetType().FullName + ")";

        internal virtual Component Clone(GameObject owner, Dictionary<Object, Object> own)
        {
            var clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            clone.started = false;
            own[this] = clone;
            return clone;
        }

        internal void Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        Transform parentTransform;
        internal List<Transform> children = new();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Setting the parent keeps localPosition here, so the world position shifts with
                // the new parent. Unity's parent property keeps the world position instead. The
                // object is also not taken off its old parent's child list.
                parentTransform = value;
                value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Euler(0, 0, -parent.rotation.angle) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Euler(0, 0, value.angle - parent.rotation.angle);
        }

        public Vector3 up => rotation * new Vector3(0, 1, 0);

        internal override Component Clone(GameObject owner, Dictionary<Object, Object> own)
        {
            var clone = (Transform)base.Clone(owner, own);
            clone.children = new();
            return clone;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        // Degrees about z, counter-clockwise: the stand-in's world is flat.
        public float angle;

        public static Quaternion identity => default;

        /// <summary>
        /// The x and y angles are ignored in this stub, unlike Unity, which builds a full 3D
        /// rotation.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { angle = z };

        public static Quaternion operator *(Quaternion a, Quaternion b) => Euler(0, 0, a.angle + b.angle);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double radians = q.angle * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(radians) - v.y * Math.Sin(radians)), (float)(v.x * Math.Sin(radians) + v.y * Math.Cos(radians)), v.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, drag, angularDrag;
        internal Vector2 force;
        internal float torque;

        public void AddForce(Vector2 force) => this.force += force;

        public void AddTorque(float torque) => this.torque += torque;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    // A 3D collider: the stand-in's physics step sends it no message.
    public class Collider : Component
    {
    }

    public class SpriteRenderer : Component
    {
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        internal override Component Clone(GameObject owner, Dictionary<Object, Object> own)
        {
            var clone = (Animator)base.Clone(owner, own);
            clone.bools = new(bools);
            return clone;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        // The clip that PlayOneShot last played, and at what volume.
        public AudioClip oneShotClip;
        public float oneShotVolume;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            oneShotClip = clip;
            oneShotVolume = volumeScale;
        }
    }
}

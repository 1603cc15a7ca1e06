// Stand-in for the Unity engine's objects and components: only what the scripts call; nothing is drawn, heard or simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // Only a GameObject is removed, and at once; a component passed in stays. Unity
            // destroys components too and finishes destruction after the current Update loop.
            PlayerLoop.objects.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        public readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            PlayerLoop.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Vector3 eulerAngles;

        public void Rotate(Vector3 eulers)
        {
            // Angles are summed as given, so 400 stays 400; Unity rotates in the object's own
            // space and reports eulerAngles within 0 to 360.
            eulerAngles = eulerAngles + eulers;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.Schedule(this, methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.Schedule(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            PlayerLoop.invocations.RemoveAll(i => i.target == this && i.method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return PlayerLoop.invocations.Exists(i => i.target == this && i.method == methodName);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            // No clip runs, so isPlaying stays true from here on; in Unity it turns false when the
            // clip ends.
            isPlaying = true;
            Console.WriteLine(gameObject.name + " plays its sound");
        }
    }

    public class Animation : Behaviour
    {
        public string clip;

        public void Play(string animation)
        {
            clip = animation;
        }
    }

    public class SerializeField : Attribute
    {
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

        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 way = target - current;
            float distance = way.magnitude;
            return distance <= maxDistanceDelta ? target : current + way * (maxDistanceDelta / distance);
        }

        public override string ToString()
        {
            return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

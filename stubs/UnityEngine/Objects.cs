// A plain stand-in for the Unity engine, written from the scripts' calls: not Unity.
// Objects, their components and the behaviours that the scripts are.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // Clones a template with its own copy of each component, puts it in the scene and wakes it.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)");
            clone.layer = original.layer;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                clone.components.Add(component.CloneTo(clone));
            }
            Engine.scene.Add(clone);
            foreach (var behaviour in clone.components.OfType<MonoBehaviour>())
            {
                Engine.Call(behaviour, "Awake");
            }
            return clone;
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            // On a component this only sets a flag nothing reads, so it stays and keeps running;
            // Unity removes that component.
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        // A template: it is not in the scene, and its behaviours never run.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CloneTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending(this, methodName, Time.time + time));
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(p => p.behaviour == this);
        }
    }

    // Nothing is drawn: a renderer only holds its material's colour.
    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component CloneTo(GameObject owner)
        {
            var copy = (Renderer)base.CloneTo(owner);
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1);
    }

    // Keeps the floats set on it, for the host to show.
    public class Animator : Component
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            // Any name is kept; Unity's Animator only sets a parameter its controller defines.
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.GetValueOrDefault(name);
        }

        internal override Component CloneTo(GameObject owner)
        {
            var copy = (Animator)base.CloneTo(owner);
            copy.floats = new Dictionary<string, float>(floats);
            return copy;
        }
    }
}

// Stand-in for the Unity engine: objects, components, transforms, prefab copies and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Base of engine objects; a destroyed one compares equal to null.</summary>
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => id;

        public static void Destroy(GameObject obj, float t = 0f)
        {
            Engine.pendingDestroys.Add((obj, Engine.now + t));
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = original.Copy(parent, original.name + "(Clone)");
            copy.Wake();
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = original.Copy(parent, original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            copy.Wake();
            return copy;
        }
    }

    /// <summary>A named object in the scene tree holding a transform and components.</summary>
    public sealed class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            SceneManager.roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool IsPrefab => transform.parent == null ? prefab : transform.parent.gameObject.IsPrefab;

        /// <summary>Finds a scene object by name, active or not.</summary>
        public static GameObject Find(string name)
        {
            return SceneManager.All().Find(go => go.name == name);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
            {
                Wake();
            }
            else
            {
                Engine.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Wake();
            return component;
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

        /// <summary>Calls the named method on every script of this object, with the value if it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                received |= component is MonoBehaviour script && Engine.Send(script, methodName, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        internal void Wake()
        {
            if (!activeInHierarchy || IsPrefab)
            {
                return;
            }
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour script && !script.awoken)
                {
                    script.awoken = true;
                    Engine.Send(script, "Awake");
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Wake();
            }
        }

        internal GameObject Copy(Transform parent, string copyName)
        {
            GameObject copy = new GameObject(copyName) { tag = tag, layer = layer, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                clone.gameObject = copy;
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    field.SetValue(clone, field.GetValue(component));
                }
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform, child.gameObject.name);
            }
            return copy;
        }

        internal void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (transform.parent != null)
            {
                transform.parent.children.Remove(transform);
            }
            SceneManager.roots.Remove(this);
            MarkDestroyed();
        }

        void MarkDestroyed()
        {
            destroyed = true;
            components.ForEach(component => component.destroyed = true);
            transform.children.ForEach(child => child.gameObject.MarkDestroyed());
        }
    }

    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    /// <summary>A component that can be switched off.</summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>Base of the game's scripts: messages are found on it by name, and it runs coroutines.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Advance())
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
        }
    }

    /// <summary>Position in the tree: position is the parent's position plus localPosition; rotation and scale are only kept.</summary>
    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                SceneManager.roots.Remove(gameObject);
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                else if (!gameObject.prefab)
                {
                    SceneManager.roots.Add(gameObject);
                }
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }
}

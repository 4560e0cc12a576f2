// Stand-in for the Unity engine (UnityEngine.dll): objects, game objects, components, transforms, coroutine types. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject gameObject)
            {
                return Engine.CloneObject(gameObject);
            }
            if (original is Component component)
            {
                int index = component.gameObject.components.IndexOf(component);
                return Engine.CloneObject(component.gameObject).components[index];
            }
            return (Object)original.MemberwiseClone();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.DestroyObject(gameObject);
            }
            else if (obj is Component component)
            {
                Engine.DestroyComponent(component);
            }
            else if (obj is not null)
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.destroyed;
            bool bIsNull = b is null || b.destroyed;
            if (aIsNull || bIsNull)
            {
                return aIsNull && bIsNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object exists)
        {
            return exists is not null && !exists.destroyed;
        }

        public override bool Equals(object other)
        {
            if (other is Object otherObject)
            {
                return this == otherObject;
            }
            return other is null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool sceneObject;

        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        // A scene object is one of the scene's roots; a prefab's objects are not.
        internal GameObject(string name, bool sceneObject)
        {
            this.name = name;
            this.sceneObject = sceneObject;
            transform = new Transform { owner = this };
            components.Add(transform);
            if (sceneObject)
            {
                Engine.roots.Add(this);
            }
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && selfActive && (transform.parentTransform is null ? sceneObject : transform.parentTransform.owner.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == selfActive)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            selfActive = value;
            Engine.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Add(componentType, true);
        }

        internal Component Add(Type componentType, bool addRequired)
        {
            if (componentType == typeof(Transform))
            {
                return transform;
            }
            if (addRequired)
            {
                foreach (RequireComponent require in componentType.GetCustomAttributes<RequireComponent>(true))
                {
                    if (GetComponent(require.requiredType) is null)
                    {
                        Add(require.requiredType, true);
                    }
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.owner = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                Engine.WakeComponent(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<GameObject> gameObjects = new List<GameObject>();
            Engine.CollectTree(this, true, gameObjects);
            return gameObjects.SelectMany(gameObject => gameObject.components.OfType<T>()).ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = Engine.FindMethod(component.GetType(), methodName);
                if (method != null)
                {
                    object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                }
            }
        }

        // An active object whose path ends in name's parts; a leading "/" asks for the path from a root.
        public static GameObject Find(string name)
        {
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject gameObject in Engine.AllGameObjects(true))
            {
                Transform transform = gameObject.transform;
                int part = parts.Length - 1;
                while (part >= 0 && transform is not null && transform.name == parts[part])
                {
                    transform = transform.parentTransform;
                    part--;
                }
                if (part < 0 && (!fromRoot || transform is null))
                {
                    return gameObject;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool isEnabled = true;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner?.transform; }
        }

        public override string name
        {
            get { return owner?.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (awoken && owner.activeInHierarchy)
                {
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.RunCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return parentTransform; }
        }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return (parentTransform is null ? Vector3.zero : parentTransform.position) + localPosition; }
            set { localPosition = value - (parentTransform is null ? Vector3.zero : parentTransform.position); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            bool wasActive = owner.activeInHierarchy;
            Detach();
            parentTransform = parent;
            if (parent is null)
            {
                if (owner.sceneObject)
                {
                    Engine.roots.Add(owner);
                }
            }
            else
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
            }
            Engine.ActiveChanged(owner, wasActive);
        }

        internal void Detach()
        {
            if (parentTransform is null)
            {
                Engine.roots.Remove(owner);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour behaviour;
        internal IEnumerator routine;
        internal object waitingFor;
        internal float waitStart;
        internal int resumeFrame;
        internal bool done;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type requiredType;

        public RequireComponent(Type requiredComponent)
        {
            requiredType = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}

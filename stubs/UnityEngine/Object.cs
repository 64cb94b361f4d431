// Stand-in for the Unity engine's object model (UnityEngine): objects that compare equal to null once
// destroyed, game objects with components and a hierarchy, Instantiate, FindObjectOfType and the
// inspector attributes. Only the members that the scripts, the example and the tests use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destroys the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.sPendingDestroys.Add(obj);
            }
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        /// <summary>
        /// Clones the original's game object with its components and children; references inside the
        /// cloned hierarchy point at the clones, as in Unity.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            // Only a GameObject or a Component can be cloned here; any other Object, such as a
            // ScriptableObject, fails the cast and throws, whereas Unity's Instantiate clones
            // those too.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Copy(source, parent, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is GameObject from)
                {
                    ((GameObject)pair.Value).mActiveSelf = from.activeSelf;
                }
                else
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            foreach (MonoBehaviour behaviour in clone.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Engine.Refresh(behaviour, false);
            }
            return (T)map[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType());
            copy.mActiveSelf = false;
            copy.transform.SetParent(parent);
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component added = copy.Attach(component.GetType());
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)added).mEnabled = behaviour.enabled;
                }
                map[component] = added;
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Public fields are what the inspector serializes, so they are what a clone keeps.
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    if (value is Object reference && map.TryGetValue(reference, out Object mapped))
                    {
                        value = mapped;
                    }
                    // The value is assigned as is, so a public list or plain class instance ends
                    // up shared between original and clone, and public fields marked NonSerialized
                    // are copied too; Unity copies serializable nested data by value, skips
                    // NonSerialized fields and also copies private fields marked SerializeField.
                    field.SetValue(to, value);
                }
            }
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Only components are searched, so asking for typeof(GameObject) gives null here, unlike
        /// Unity.
        /// </summary>
        public static Object FindObjectOfType(Type type) => FindObjectsOfType<Object>().FirstOrDefault(type.IsInstanceOfType);

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.sObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool mActiveSelf = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            Engine.sObjects.Add(this);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; }

        public bool activeSelf => mActiveSelf;

        public bool activeInHierarchy => !destroyed && mActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            MonoBehaviour[] behaviours = GetComponentsInChildren<MonoBehaviour>(true);
            bool[] wasLive = behaviours.Select(b => b.isActiveAndEnabled).ToArray();
            mActiveSelf = value;
            for (int i = 0; i < behaviours.Length; i++)
            {
                Engine.Refresh(behaviours[i], wasLive[i]);
            }
        }

        internal Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Adds the component; on an active object its Awake, then its OnEnable, run at once.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Refresh(behaviour, false);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return new T[0];
            }
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        public bool enabled
        {
            get => mEnabled;
            set
            {
                bool wasLive = isActiveAndEnabled;
                mEnabled = value;
                if (this is MonoBehaviour behaviour)
                {
                    Engine.Refresh(behaviour, wasLive);
                }
            }
        }

        public bool isActiveAndEnabled => !destroyed && mEnabled && gameObject.activeInHierarchy;
    }

    /// <summary>
    /// A script: the engine calls its Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate,
    /// OnDisable and OnDestroy by name, as Unity does.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The instance is made with new and gets no Awake or OnEnable call, while Unity's
        /// CreateInstance runs both.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is discarded and AddComponent reads no attributes, so no required component is
        /// added here, unlike Unity.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}

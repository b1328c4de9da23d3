/*
 * Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
 * Behaviour, MonoBehaviour and the editor attributes), so that the game's scripts build and run
 * without Unity. Instantiate clones a whole object tree as Unity does: the game's scripts keep
 * their public fields, the engine's components their state, and references into the tree are
 * pointed at the copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, null, map);
            Transform t = copy.transform;
            t.localPosition = source.transform.position;
            t.angle = source.transform.WorldAngle();
            copy.name = source.name + "(Clone)";

            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is MonoBehaviour)
                {
                    // Only public instance fields of the game's scripts are carried over; Unity
                    // also copies private fields marked SerializeField and skips public ones
                    // marked NonSerialized, so such fields differ on a clone here.
                    FieldInfo[] fields = pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
                    for (int i = 0; i < fields.Length; i++)
                    {
                        fields[i].SetValue(pair.Value, Remap(fields[i].GetValue(pair.Key), map));
                    }
                }
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform.GetType(), false);
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            copy.transform.CopyFrom(source.transform);
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.Attach(parent);
            }
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = source.components[i];
                Component n = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.CloneState();
                copy.Add(n);
                map[c] = n;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CloneTree(source.transform.GetChild(i).gameObject, copy.transform, map);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object)
            {
                object copy;
                return map.TryGetValue(value, out copy) ? copy : value;
            }
            if (value is Array)
            {
                Array array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(Remap(array.GetValue(i), map), i);
                }
                return array;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(Remap(item, map));
                }
                return list;
            }
            return value;
        }

        public static void DestroyImmediate(Object obj)
        {
            // Given a component, this removes its whole GameObject and all its children, whereas
            // Unity's DestroyImmediate removes only that component.
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            for (int i = go.transform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(go.transform.GetChild(i).gameObject);
            }
            go.transform.Attach(null);
            // The removed object still compares unequal to null afterwards, unlike in Unity, where
            // == null turns true for a destroyed object.
            Engine.objects.Remove(go);
            for (int i = 0; i < go.components.Count; i++)
            {
                Engine.components.Remove(go.components[i]);
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public int layer;
        public bool activeSelf = true;

        public GameObject(string name, params Type[] componentTypes) : this(name, Array.IndexOf(componentTypes, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform), false)
        {
            for (int i = 0; i < componentTypes.Length; i++)
            {
                if (componentTypes[i] != typeof(RectTransform))
                {
                    Add((Component)Activator.CreateInstance(componentTypes[i]));
                }
            }
        }

        internal GameObject(string name, Type transformType, bool unused)
        {
            this.name = name;
            Engine.objects.Add(this);
            Add((Component)Activator.CreateInstance(transformType));
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag is set here, with no call into any script; Unity's SetActive sends
            // OnEnable or OnDisable during the call.
            activeSelf = value;
        }

        internal void Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is T)
                {
                    return components[i] as T;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CloneState()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SelectionBase : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}

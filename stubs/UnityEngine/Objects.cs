// Stand-in for the engine's object model (UnityEngine): objects, game objects, components, scripts
// and transforms. StandIn.Engine runs them; only what the game's scripts call is here, plus what the
// start program needs to build scenes (AddComponent, SetParent).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>False for a missing or destroyed object, as the engine's objects test.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        /// <summary>Copies the object tree and its scripts; fields that pointed inside the original point at the copy.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy((GameObject)original, null, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in map.Values.OfType<Component>().Where(c => c is not Transform))
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object target && map.TryGetValue(target, out var mapped))
                            field.SetValue(component, mapped);
            foreach (var behaviour in map.Values.OfType<MonoBehaviour>()) Engine.Enabled(behaviour);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }
    }

    public class ScriptableObject : Object { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        /// <summary>
        /// In this stub, SetActive only sets the flag. Unity also calls OnEnable or OnDisable on
        /// the object's enabled scripts when the change turns it on or off.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour b) Engine.Enabled(b);
            return component;
        }

        /// <summary>Only active objects are found.</summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            // Turning a script off here calls nothing, whereas Unity calls its OnDisable; only
            // turning it back on reaches the engine.
            set
            {
                var wasEnabled = isEnabled;
                isEnabled = value;
                if (value && !wasEnabled && this is MonoBehaviour b) Engine.Enabled(b);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Invoke(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public static void print(object message) => Engine.Log("[log] " + message);
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Here position is a plain world-space field that a parent's movement does not change. In
        /// Unity, moving a parent transform carries its children along with it.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;
        public Quaternion rotation { get => new Quaternion { eulerAngles = localEulerAngles }; set => localEulerAngles = value.eulerAngles; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>Moves in the object's own frame, turned about y (flat roads).</summary>
        public void Translate(Vector3 translation)
        {
            var yaw = localEulerAngles.y * Math.PI / 180;
            position.x += (float)(translation.x * Math.Cos(yaw) + translation.z * Math.Sin(yaw));
            position.y += translation.y;
            position.z += (float)(translation.z * Math.Cos(yaw) - translation.x * Math.Sin(yaw));
        }

        /// <summary>
        /// The angles are summed and taken modulo 360, so a negative turn leaves a negative angle.
        /// Unity rotates by quaternion and reports localEulerAngles between 0 and 360.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localEulerAngles = new Vector3((localEulerAngles.x + xAngle) % 360, (localEulerAngles.y + yAngle) % 360, (localEulerAngles.z + zAngle) % 360);
    }
}

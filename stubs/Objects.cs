// Stand-in for Unity: objects, game objects, components and behaviours. Unity's messages (Awake, OnEnable,
// Start, OnDisable, OnDestroy) are sent by UnityStandIn.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Each object keeps its own name here, so a component's name is separate from its game
        /// object's, unlike Unity, where a component's name reads and writes its game object's
        /// name.
        /// </summary>
        public string name { get; set; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var clone = Engine.Clone(source, parent);
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static AsyncInstantiateOperation<T> InstantiateAsync<T>(T original, Transform parent) where T : Object
        {
            return InstantiateAsync(original, 1, parent);
        }

        /// <summary>The instances are made in the next frame step, which then raises completed.</summary>
        public static AsyncInstantiateOperation<T> InstantiateAsync<T>(T original, int count, Transform parent) where T : Object
        {
            var operation = new AsyncInstantiateOperation<T>();
            Engine.NextFrame(() =>
            {
                operation.Result = new T[count];
                for (var i = 0; i < count; i++)
                {
                    operation.Result[i] = Instantiate(original, parent);
                }

                operation.Complete();
            });
            return operation;
        }

        /// <summary>Deferred to the end of the current frame step.</summary>
        public static void Destroy(Object obj)
        {
            Engine.NextFrame(() => DestroyImmediate(obj), true);
        }

        public static void DestroyImmediate(Object obj)
        {
            switch (obj)
            {
                case GameObject gameObject:
                    Engine.Destroy(gameObject);
                    break;
                case MonoBehaviour behaviour:
                    Engine.Destroy(behaviour);
                    behaviour.gameObject.components.Remove(behaviour);
                    break;
                case Component component:
                    component.gameObject.components.Remove(component);
                    break;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Engine.DontDestroyOnLoadScene.Add(target);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            var wasActive = activeInHierarchy;
            activeSelf = value;
            Engine.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                Engine.Enable(behaviour);
            }

            return component;
        }

        public T GetComponent<T>()
        {
            return transform is T t ? t : components.OfType<T>().FirstOrDefault();
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, destroyed;

        /// <summary>Runs the routine up to its first yield now; `yield return null` resumes it in the next frame step.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine, owner = this };
            Engine.Run(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
    }

    public class AsyncOperation
    {
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            completed?.Invoke(this);
        }
    }

    public class AsyncInstantiateOperation<T> : AsyncOperation
    {
        public T[] Result { get; internal set; }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        /// <summary>
        /// Only the parent link changes here, and local position, rotation and scale stay as they
        /// were, unlike Unity, whose SetParent(parent) keeps the world position by default and so
        /// recomputes the local values.
        /// </summary>
        public void SetParent(Transform parent)
        {
            var wasActive = gameObject.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            Engine.ActiveChanged(gameObject, wasActive);
        }

        /// <summary>
        /// A transform with no parent throws here, since _parent is null, unlike Unity, which
        /// reorders root objects among the scene's roots.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Min(index, _parent.children.Count), this);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect { get; set; }
    }
}

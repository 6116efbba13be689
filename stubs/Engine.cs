// Stand-in for Unity: the engine's own part, which the example and the tests drive in Unity's place. It sends
// Unity's messages, steps frames over the clock, the player loop, coroutines, async instantiations and deferred
// destroys, and sets serialized fields as loading a scene or an asset does. It is static state, as the engine is.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.LowLevel;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    public static class Engine
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly List<MonoBehaviour> _pendingStarts = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Action> _nextFrame = new List<Action>();
        private static readonly List<Action> _endOfFrame = new List<Action>();

        internal static readonly HashSet<Object> DontDestroyOnLoadScene = new HashSet<Object>();

        public static bool IsKeptAcrossSceneLoads(Object target) => DontDestroyOnLoadScene.Contains(target);

        /// <summary>
        /// Clears what an earlier run left and runs the [RuntimeInitializeOnLoadMethod] methods of the loaded
        /// assemblies, UniTask's player-loop setup among them.
        /// </summary>
        public static void Start()
        {
            Time.Reset();
            _pendingStarts.Clear();
            _coroutines.Clear();
            _nextFrame.Clear();
            _endOfFrame.Clear();
            DontDestroyOnLoadScene.Clear();
            var scripts = new HashSet<Assembly>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                AddScripts(assembly, scripts);
            }

            var methods = scripts.SelectMany(a => a.GetTypes())
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)));
            foreach (var method in methods)
            {
                method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        /// <summary>The assemblies that use the engine, and those that they reference, loaded as Unity loads scripts.</summary>
        private static void AddScripts(Assembly assembly, HashSet<Assembly> scripts)
        {
            var references = assembly.GetReferencedAssemblies();
            if (references.Any(r => r.Name == "UnityEngine") && scripts.Add(assembly))
            {
                foreach (var reference in references)
                {
                    AddScripts(Assembly.Load(reference), scripts);
                }
            }
        }

        /// <summary>
        /// One frame: the clock advances by deltaTime, then pending Start calls, the player loop, coroutines,
        /// async instantiations and loads, and deferred destroys run.
        /// </summary>
        public static void Step(float deltaTime = 1 / 60f)
        {
            Time.Advance(deltaTime);
            var starts = _pendingStarts.ToArray();
            _pendingStarts.Clear();
            foreach (var behaviour in starts.Where(b => !b.destroyed))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }

            Run(PlayerLoop.GetCurrentPlayerLoop());
            foreach (var coroutine in _coroutines.ToArray())
            {
                Resume(coroutine);
            }

            RunAll(_nextFrame);
            RunAll(_endOfFrame);
        }

        /// <summary>Steps frames until done is true; throws after maxFrames.</summary>
        public static void StepUntil(Func<bool> done, int maxFrames = 1000, float deltaTime = 1 / 60f)
        {
            for (var i = 0; !done(); i++)
            {
                if (i == maxFrames)
                {
                    throw new TimeoutException($"Not done after {maxFrames} frames");
                }

                Step(deltaTime);
            }
        }

        /// <summary>
        /// Sets a serialized field by name, as loading a scene or an asset does: private [SerializeField] fields of
        /// the type or its bases, and [field: SerializeField] properties alike.
        /// </summary>
        public static T Set<T>(T target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, Members) ?? type.GetField($"<{field}>k__BackingField", Members);
                if (info != null)
                {
                    info.SetValue(target, value);
                    return target;
                }
            }

            throw new MissingFieldException(target.GetType().Name, field);
        }

        internal static void NextFrame(Action action, bool endOfFrame = false)
        {
            (endOfFrame ? _endOfFrame : _nextFrame).Add(action);
        }

        internal static void ActiveChanged(GameObject gameObject, bool wasActive)
        {
            var active = gameObject.activeInHierarchy;
            if (active == wasActive)
            {
                return;
            }

            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (active)
                {
                    Enable(behaviour);
                }
                else
                {
                    Disable(behaviour);
                }
            }

            foreach (var child in gameObject.transform.children.ToArray().Where(c => c.gameObject.activeSelf))
            {
                ActiveChanged(child.gameObject, wasActive);
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }

            Send(behaviour, "OnEnable");
            if (!behaviour.started && !_pendingStarts.Contains(behaviour))
            {
                _pendingStarts.Add(behaviour);
            }
        }

        private static void Disable(MonoBehaviour behaviour)
        {
            Send(behaviour, "OnDisable");
            foreach (var coroutine in _coroutines.Where(c => c.owner == behaviour))
            {
                coroutine.done = true;
            }
        }

        internal static void Destroy(GameObject gameObject)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }

            foreach (var child in gameObject.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }

            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                Destroy(behaviour);
            }

            gameObject.transform.parent = null;
        }

        internal static void Destroy(MonoBehaviour behaviour)
        {
            if (behaviour.destroyed)
            {
                return;
            }

            if (behaviour.gameObject.activeInHierarchy)
            {
                Disable(behaviour);
            }

            behaviour.destroyed = true;
            if (behaviour.awoken)
            {
                Send(behaviour, "OnDestroy");
            }
        }

        /// <summary>
        /// Copies the hierarchy as Instantiate does: each copy is a new instance, as its constructor makes it, given
        /// the serialized fields of its source. A reference to an object inside the hierarchy points to its copy, and
        /// serializable objects held in fields, arrays and lists are copied, not shared.
        /// </summary>
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = Copy(source, parent, copies);
            foreach (var (original, copy) in copies.Where(c => c.Key is Component && !(c.Key is Transform)).ToArray())
            {
                CopyFields(original, copy, copies);
            }

            clone.SetActive(source.activeSelf);
            return clone;
        }

        /// <summary>The hierarchy's objects, inactive, with new components that have no fields set yet.</summary>
        private static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> copies)
        {
            var clone = new GameObject(source.name + "(Clone)", source.transform.GetType());
            copies[source] = clone;
            copies[source.transform] = clone.transform;
            clone.SetActive(false);
            clone.transform.SetParent(parent);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.localRotation = source.transform.localRotation;
            foreach (var component in source.components)
            {
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copies[component] = copy;
                copy.gameObject = clone;
                clone.components.Add(copy);
            }

            foreach (var child in source.transform.children)
            {
                Copy(child.gameObject, clone.transform, copies).SetActive(child.gameObject.activeSelf);
            }

            return clone;
        }

        /// <summary>
        /// The fields that Unity serializes: public or marked ones of the scripts, and all of the stand-in's own, whose
        /// properties stand for the engine's serialized state.
        /// </summary>
        private static void CopyFields(object source, object target, Dictionary<object, object> copies)
        {
            for (var type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                var fields = type.GetFields(Members).Where(f => type.Assembly == typeof(Engine).Assembly || !f.IsInitOnly && !f.IsNotSerialized
                    && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.IsDefined(typeof(SerializeReference))));
                foreach (var field in fields)
                {
                    if (TryCopyValue(field.GetValue(source), copies, out var copy))
                    {
                        field.SetValue(target, copy);
                    }
                }
            }
        }

        /// <summary>False for a value that Unity does not serialize, so the copy keeps what its constructor gave it.</summary>
        private static bool TryCopyValue(object value, Dictionary<object, object> copies, out object copy)
        {
            if (value != null && copies.TryGetValue(value, out copy))
            {
                return true;
            }

            copy = value;
            if (value == null || value is string || value is Object || value.GetType().IsValueType)
            {
                return true;
            }

            var type = value.GetType();

            if (value is IList list && (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var copyList = type.IsArray ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(type, value);
                copies[value] = copy = copyList;
                for (var i = 0; i < list.Count; i++)
                {
                    copyList[i] = TryCopyValue(list[i], copies, out var item) ? item : list[i];
                }

                return true;
            }

            if (value is Delegate || !type.Attributes.HasFlag(TypeAttributes.Serializable) || type.Assembly == typeof(object).Assembly)
            {
                return false;
            }

            copies[value] = copy = Activator.CreateInstance(type, true);
            CopyFields(value, copy, copies);
            return true;
        }

        internal static void Run(Coroutine coroutine)
        {
            _coroutines.Add(coroutine);
            Resume(coroutine);
        }

        private static void Resume(Coroutine coroutine)
        {
            try
            {
                coroutine.done = coroutine.done || coroutine.owner.destroyed || !coroutine.routine.MoveNext();
            }
            catch (Exception exception)
            {
                coroutine.done = true;
                Debug.LogException(exception);
            }

            if (coroutine.done)
            {
                _coroutines.Remove(coroutine);
            }
        }

        private static void Run(PlayerLoopSystem system)
        {
            system.updateDelegate?.Invoke();
            foreach (var subSystem in system.subSystemList ?? Array.Empty<PlayerLoopSystem>())
            {
                Run(subSystem);
            }
        }

        private static void RunAll(List<Action> actions)
        {
            var pending = actions.ToArray();
            actions.Clear();
            foreach (var action in pending)
            {
                action();
            }
        }

        /// <summary>Sends one of Unity's messages: the most derived declaration of the method, of any access.</summary>
        private static void Send(MonoBehaviour behaviour, string message)
        {
            for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(message, Members, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }
}

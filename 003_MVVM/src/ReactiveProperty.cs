using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MVVM
{
    /// <summary>
    /// A view model's value. Setting Value to a different value notifies the subscribers.
    /// </summary>
    public class ReactiveProperty<T>
    {
        private T _value;
        private event Action<T> OnChanged;

        public ReactiveProperty(T value = default)
        {
            _value = value;
        }

        public T Value
        {
            get => _value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                {
                    return;
                }

                _value = value;
                OnChanged?.Invoke(value);
            }
        }

        public void Subscribe(Action<T> onChanged) => OnChanged += onChanged;
        public void UnSubscribe(Action<T> onChanged) => OnChanged -= onChanged;
    }

    /// <summary>
    /// A view model's event with no value.
    /// </summary>
    public class ReactiveEvent
    {
        private event Action OnRaised;

        public void Raise() => OnRaised?.Invoke();
        public void Subscribe(Action onRaised) => OnRaised += onRaised;
        public void UnSubscribe(Action onRaised) => OnRaised -= onRaised;
    }

    /// <summary>
    /// The link, set in the inspector, from a view to a public member of a view model object, found by its name.
    /// </summary>
    [Serializable]
    public abstract class SyncMember<TMember> where TMember : class
    {
        [SerializeField] private Object _viewModel;
        [SerializeField] private string _member;

        private TMember _resolved;

        /// <summary>
        /// True when nothing is linked.
        /// </summary>
        public bool IsNull() => _viewModel == null || string.IsNullOrEmpty(_member);

        protected TMember Resolve()
        {
            if (_resolved == null)
            {
                var type = _viewModel.GetType();
                var flags = BindingFlags.Instance | BindingFlags.Public;
                var field = type.GetField(_member, flags);
                _resolved = (TMember)(field != null ? field.GetValue(_viewModel) : type.GetProperty(_member, flags).GetValue(_viewModel));
            }

            return _resolved;
        }
    }

    [Serializable]
    public class SyncReactiveProperty<T> : SyncMember<ReactiveProperty<T>>
    {
        public ReactiveProperty<T> Property => Resolve();

        public void Subscribe(Action<T> onChanged) => Property.Subscribe(onChanged);
        public void UnSubscribe(Action<T> onChanged) => Property.UnSubscribe(onChanged);
    }

    [Serializable]
    public class SyncReactiveEvent : SyncMember<ReactiveEvent>
    {
        public void Subscribe(Action onRaised) => Resolve().Subscribe(onRaised);
        public void UnSubscribe(Action onRaised) => Resolve().UnSubscribe(onRaised);
    }
}

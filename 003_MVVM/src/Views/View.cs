using UnityEngine;

namespace MVVM.Views
{
    /// <summary>
    /// Shows a view model's property while enabled: the current value on enable, then each change.
    /// </summary>
    public abstract class View<T> : MonoBehaviour
    {
        [SerializeField]
        private SyncReactiveProperty<T> _data;

        protected T CurrentValue => _data.Property.Value;

        protected virtual void OnEnable()
        {
            _data.Subscribe(UpdateView);
            UpdateView(CurrentValue);
        }

        protected virtual void OnDisable()
        {
            _data.UnSubscribe(UpdateView);
        }

        protected abstract void UpdateView(T value);
    }

    /// <summary>
    /// Reacts to each raise of a view model's event while enabled.
    /// </summary>
    public abstract class EventView : MonoBehaviour
    {
        [SerializeField]
        private SyncReactiveEvent _event;

        protected virtual void OnEnable()
        {
            _event.Subscribe(UpdateView);
        }

        protected virtual void OnDisable()
        {
            _event.UnSubscribe(UpdateView);
        }

        protected abstract void UpdateView();
    }
}

/*
 * Base for adapters that drive a serialized CanvasGroup; each subclass decides in OnValueChanged
 * how a value of T maps onto it.
 */
using MVVM.Adapters.Core;
using UnityEngine;
using UnityEngine.Serialization;

namespace MVVM.Adapters.Base
{
    public abstract class ValueToCanvasGroupAdapter<T> : IAdapter<T>
    {
        [SerializeField, FormerlySerializedAs("canvasGroup")]
        protected CanvasGroup _canvasGroup;

        public abstract void OnValueChanged(T value);
    }
}

/*
 * Forwards the negated value to a UnityEvent, so listeners receive false for true and true for
 * false.
 */
using MVVM.Adapters.Core;
using System;
using UnityEngine.Events;

namespace MVVM.Adapters.Bool
{
    [Serializable]
    public class BoolUnityEventInvertedAdapter : IAdapter<bool>
    {
        public UnityEvent<bool> _handler;

        public void OnValueChanged(bool value)
        {
            _handler?.Invoke(!value);
        }
    }
}

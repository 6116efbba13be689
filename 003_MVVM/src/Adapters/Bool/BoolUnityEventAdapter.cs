/*
 * Forwards each bool value unchanged to a UnityEvent; a null event is skipped by the
 * null-conditional call.
 */
using MVVM.Adapters.Core;
using System;
using UnityEngine.Events;

namespace MVVM.Adapters.Bool
{
    [Serializable]
    public class BoolUnityEventAdapter : IAdapter<bool>
    {
        public UnityEvent<bool> _handler;

        public void OnValueChanged(bool value)
        {
            _handler?.Invoke(value);
        }
    }
}

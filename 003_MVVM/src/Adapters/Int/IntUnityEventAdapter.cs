/*
 * Forwards each int to every UnityEvent in a serialized array; null entries are skipped.
 */
using System;
using MVVM.Adapters.Core;
using UnityEngine.Events;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntUnityEventAdapter : IAdapter<int>
    {
        public UnityEvent<int>[] _handlers;

        public void OnValueChanged(int value)
        {
            for (int i = 0; i < _handlers.Length; i++)
            {
                _handlers[i]?.Invoke(value);
            }
        }
    }
}

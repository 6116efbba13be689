using System;
using MVVM.Adapters.Core;
using UnityEngine.Events;

namespace MVVM.Adapters.String
{
    /// <summary>
    /// Forwards each string to every UnityEvent in a serialized array; null entries are skipped.
    /// </summary>
    [Serializable]
    public class StringUnityEventAdapter : IAdapter<string>
    {
        public UnityEvent<string>[] _handlers;

        public void OnValueChanged(string value)
        {
            for (int i = 0; i < _handlers.Length; i++)
            {
                _handlers[i]?.Invoke(value);
            }
        }
    }
}

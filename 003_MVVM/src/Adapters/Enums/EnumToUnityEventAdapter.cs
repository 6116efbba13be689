/*
 * Invokes the UnityEvent of each handler whose key equals the incoming enum value.
 */
using System;
using System.Collections.Generic;
using MVVM.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace MVVM.Adapters.Enums
{
    public class EnumToUnityEventAdapter<TEnum> : EnumAdapter<TEnum> where TEnum : Enum
    {
        [SerializeField]
        private KeyValueData<TEnum, UnityEvent>[] handlers = Array.Empty<KeyValueData<TEnum, UnityEvent>>();

        private readonly EqualityComparer<TEnum> _comparer = EqualityComparer<TEnum>.Default;

        public override void OnValueChanged(TEnum value)
        {
            // Duplicate keys are all invoked in array order, and a value with no matching key
            // invokes nothing.
            for (var i = 0; i < handlers.Length; i++)
            {
                if (_comparer.Equals(handlers[i].Key, value))
                    handlers[i].Value?.Invoke();
            }
        }
    }
}

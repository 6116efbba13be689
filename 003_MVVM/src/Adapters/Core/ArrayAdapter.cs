/*
 * Broadcasts a value to a serialized array of child adapters in array order; Set replaces the
 * whole array from code.
 */
using ManagedReference;
using System;
using UnityEngine;

namespace MVVM.Adapters.Core
{
    [Serializable]
    public abstract class ArrayAdapter<T> : IAdapter<T>
    {
        [SerializeReference, ManagedReference(genericAttribute = true)]
        private IAdapter[] _adapters;

        public void OnValueChanged(T value)
        {
            // Each element is cast to IAdapter<T>, so every entry has to accept T or the cast
            // throws.
            for (var i = 0; i < _adapters.Length; i++)
            {
                ((IAdapter<T>)_adapters[i]).OnValueChanged(value);
            }
        }

        public void Set(IAdapter[] adapters)
        {
            _adapters = adapters;
        }
    }
}

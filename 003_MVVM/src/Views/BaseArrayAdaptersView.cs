/*
 * Base for views that forward each value to every adapter in a serialized list, cast to
 * IAdapter<T> once in Awake.
 */
using ManagedReference;
using MVVM.Adapters.Core;
using UnityEngine;

namespace MVVM.Views 
{
    public abstract class BaseArrayAdaptersView<T> : View<T>
    {
        [SerializeReference]
        [ManagedReferenceAttribute(genericAttribute = true)]
        private IAdapter[] _adapters;
        
        protected IAdapter<T>[] Adapters { get; private set; }

        protected virtual void Awake()
        {
            // Each entry must be an adapter for T, or its cast throws; values later reach the
            // adapters in list order.
            Adapters = new IAdapter<T>[_adapters.Length];
            for (int i = 0; i < _adapters.Length; i++)
            {
                Adapters[i] = (IAdapter<T>) _adapters[i];
            }
        }
        
        protected override void UpdateView(T value)
        {
            for (int i = 0; i < Adapters.Length; i++)
            {
                Adapters[i].OnValueChanged(value);
            }
        }
    }
}

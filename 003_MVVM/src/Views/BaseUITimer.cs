/*
 * Base for components that subscribe to a serialized synchronised reactive property in Awake and
 * unsubscribe in OnDestroy; subclasses decide in OnValueChanged what each value does, with Adapter
 * cast from the serialized slot.
 */
using System;
using ManagedReference;
using MVVM.Adapters.Core;
using MVVM.Utils;
using UnityEngine;

namespace MVVM.Views
{
    public abstract class BaseUITimer<T> : MonoBehaviour
    {
        [SerializeField]
        private SyncReactiveProperty<T> _data;

        [SerializeReference, ManagedReferenceAttribute(genericAttribute = true)]
        protected IAdapter _adapter;
        
        protected IAdapter<T> Adapter { get; private set; }
        
        protected abstract void OnValueChanged(T value);
        
        protected virtual void Awake()
        {
            Adapter = (IAdapter<T>)_adapter;
            _data.Subscribe(OnValueChanged);
        }

        private void OnDestroy()
        {
            _data.UnSubscribe(OnValueChanged);
        }
    }
}

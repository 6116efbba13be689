/*
 * Base for views that pass each value to one serialized adapter. The adapter is stored as a
 * non-generic IAdapter and cast to IAdapter<T> in Awake; UpdateView then forwards to it. Unity
 * lifecycle calls are relayed as well: enable and disable to adapters implementing
 * IMonoEnableDisableAdapter<T>, start and destroy to those implementing IMonoLifetimeAdapter<T>,
 * with CurrentValue passed on enable and start.
 */
#nullable enable
using UnityEngine.Serialization;
using ManagedReference;
using MVVM.Adapters.Core;
using UnityEngine;

namespace MVVM.Views 
{
    public abstract class BaseAdapterView<T> : View<T>
    {
        [FormerlySerializedAs("adapter")]
        [SerializeReference]
        [ManagedReferenceAttribute(genericAttribute = true)]
        private IAdapter? _adapter;
        
        protected IAdapter<T> Adapter { get; private set; }

        protected override void OnEnable()
        {
            if (_adapter is IMonoEnableDisableAdapter<T> a)
            {
                a.OnEnable(CurrentValue);
            }
            
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            if (_adapter is IMonoEnableDisableAdapter<T> a)
            {
                a.OnDisable();
            }
            
            base.OnDisable();
        }

        protected virtual void Awake()
        {
            // An adapter for another value type throws here; an empty slot stays null and fails
            // later in UpdateView.
            Adapter = (IAdapter<T>) _adapter!;            
        }
        
        private void Start()
        {
            if (_adapter is IMonoLifetimeAdapter<T> a)
            {
                a.OnStart(CurrentValue);
            }
        }
        
        private void OnDestroy()
        {
            if (_adapter is IMonoLifetimeAdapter<T> a)
            {
                a.OnDestroy();
            }
        }

        protected override void UpdateView(T value)
        {
            Adapter.OnValueChanged(value);
        }
    }
}

/*
 * Base for views that turn a value into a bool: Awake casts the serialized condition and adapter,
 * UpdateView runs the value through the condition's Check, and UpdateViewByCondition sends the
 * result to the bool adapter. Subclasses may override UpdateViewByCondition to act on the result
 * themselves.
 */
using ManagedReference;
using MVVM.Adapters.Core;
using UnityEngine;

namespace MVVM.Views.Conditions 
{
    public abstract class ConditionHandlerView<T> : View<T>
    {
        [SerializeReference, ManagedReferenceAttribute(genericAttribute = true)]
        private ICondition _condition;
        
        [SpaceAttribute(10)]
        [SerializeReference, ManagedReferenceAttribute(genericAttribute = true, genericType = typeof(bool))]
        private MVVM.Adapters.Core.IAdapter _adapter;

        protected IValueCondition<T> Condition { get; set; }
        
        protected IAdapter<bool> Adapter { get; set; }

        private void Awake()
        {
            // A condition that is not an IValueCondition<T>, or an adapter not for bool, throws
            // here.
            Condition = (IValueCondition<T>) _condition;
            Adapter = (IAdapter<bool>) _adapter;
        }
        
        protected override void UpdateView(T value)
        {
            UpdateViewByCondition(Condition.Check(value));
        }
        
        protected virtual void UpdateViewByCondition(bool value)
        {
            Adapter.OnValueChanged(value);
        }
    }
}

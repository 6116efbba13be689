/*
 * Tests a value of T with a serialized condition and passes the bool result on to a nested bool
 * adapter, e.g. showing an object only while an int passes a comparison.
 */
using ManagedReference;
using MVVM.Views.Conditions;
using System;
using UnityEngine;

namespace MVVM.Adapters.Core
{
    [Serializable]
    public abstract class ConditionAdapter<T> : IAdapter<T>
    {
        [SerializeReference, ManagedReference(genericAttribute = true)]
        private ICondition _condition;

        [SerializeReference, ManagedReference(genericAttribute = true, genericType = typeof(bool))]
        private IAdapter _adapter;

        public void OnValueChanged(T value)
        {
            // The condition has to implement IValueCondition<T> and the adapter IAdapter<bool>;
            // otherwise these casts throw.
            var check = ((IValueCondition<T>)_condition).Check(value);
            ((IAdapter<bool>)_adapter).OnValueChanged(check);
        }

        public void Set(IAdapter adapter, ICondition condition)
        {
            _adapter = adapter;
            _condition = condition;
        }
    }
    
    /// <summary>
    /// Closes the generic base over int, giving a concrete type that a serialized field can hold.
    /// </summary>
    [Serializable]
    public class IntConditionAdapter : ConditionAdapter<int>
    {
    }
}

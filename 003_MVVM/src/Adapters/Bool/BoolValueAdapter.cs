/*
 * Routes a bool to one of two nested adapters, true to the true adapter and false to the false
 * one. Before that it disposes the other side if that side implements IDisposable, which for
 * example stops a fade still running there.
 */
using System;
using MVVM.Adapters.Core;
using ManagedReference;
using UnityEngine;

namespace MVVM.Adapters.Bool
{
    [Serializable]
    public class BoolValueAdapter : IAdapter<bool>
    {
        [SerializeReference, ManagedReference(genericAttribute = true, genericType = typeof(bool))]
        private IAdapter _trueValueAdapter;

        [SerializeReference, ManagedReference(genericAttribute = true, genericType = typeof(bool))]
        private IAdapter _falseValueAdapter;

        /// <summary>
        /// The as cast yields null when the stored adapter is missing or does not accept bool, and
        /// the null-conditional calls below then skip that side.
        /// </summary>
        private IAdapter<bool> TrueValueAdapter => _trueValueAdapter as IAdapter<bool>;
        private IAdapter<bool> FalseValueAdapter => _falseValueAdapter as IAdapter<bool>;

        public void OnValueChanged(bool value)
        {
            if (value)
            {
                (FalseValueAdapter as IDisposable)?.Dispose();
                TrueValueAdapter?.OnValueChanged(value);
            }
            else
            {
                (TrueValueAdapter as IDisposable)?.Dispose();
                FalseValueAdapter?.OnValueChanged(value);
            }
        }
    }
}

/*
 * Int timer component that forwards each received value to its adapter; the context-menu test
 * sends 30.
 */
using MVVM.Adapters.Core;
using MVVM.Utils;
using UnityEngine;

namespace MVVM.Views
{
    public class UITimer : BaseUITimer<int>
    {
        protected override void OnValueChanged(int value) 
        {
            Adapter.OnValueChanged(value);
        }

        [ContextMenu("Test")]
        public void Test()
        {
            OnValueChanged(30);
        }
    }
}

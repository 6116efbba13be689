/*
 * Bool view sending true or false to all its adapters; two context-menu items try this in the
 * editor.
 */
using MVVM.Adapters.Core;
using UnityEngine;

namespace MVVM.Views 
{
    public class BoolArrayHandlerView : BaseArrayAdaptersView<bool>
    {
        [ContextMenu("TestTrue")]
        public void TestTrue()
        {
            UpdateView(true);
        }
        
        [ContextMenu("TestFalse")]
        public void TestFalse()
        {
            UpdateView(false);
        }
    }
}

/*
 * Bool view with one adapter, plus context-menu items that push true or false to try it in the
 * editor.
 */
using MVVM.Adapters.Core;
using UnityEngine;

namespace MVVM.Views 
{
    public class BoolHandlerView : BaseAdapterView<bool>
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

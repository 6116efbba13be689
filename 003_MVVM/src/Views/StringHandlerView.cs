/*
 * String view whose context-menu test sends the text "Test".
 */
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Views 
{
    public class StringHandlerView : BaseAdapterView<string>
    {
        [ContextMenu("Test")]
        public void Test()
        {
            UpdateView("Test");
        }
    }
}

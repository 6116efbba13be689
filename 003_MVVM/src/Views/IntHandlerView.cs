/*
 * Int view whose context-menu test pushes a random value from 0 to 99.
 */
using UnityEngine;


namespace MVVM.Views 
{
    public class IntHandlerView : BaseAdapterView<int> 
    {
        [ContextMenu("Test")]
        public void Test()
        {
            UpdateView(Random.Range(0, 100));
        }
    }
}

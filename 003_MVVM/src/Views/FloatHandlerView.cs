/*
 * Float view with context-menu items that push a random value from 0 to 100 or from 0 to 1, both
 * ends inclusive.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Views 
{
    public class FloatHandlerView : BaseAdapterView<float> 
    {
        [ContextMenu("Test0100")]
        public void Test0100()
        {
            UpdateView(Random.Range(0, 100f));
        }
        
        [ContextMenu("Test01")]
        public void Test01()
        {
            UpdateView(Random.Range(0, 1f));
        }
    }
}

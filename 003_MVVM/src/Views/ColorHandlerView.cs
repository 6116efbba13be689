/*
 * View that passes Color values to its adapter, adding no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Views 
{
    public class ColorHandlerView : BaseAdapterView<Color>
    {
    }
}

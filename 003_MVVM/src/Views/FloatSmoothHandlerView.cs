/*
 * View forwarding float values with their smooth flag to its adapter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Views 
{
    public class FloatSmoothHandlerView : BaseAdapterView<FloatSmoothValueData>
    {
    }
}

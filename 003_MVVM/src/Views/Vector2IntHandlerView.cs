/*
 * View that passes Vector2Int values to its adapter unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Views 
{
    public class Vector2IntHandlerView : BaseAdapterView<Vector2Int>
    {
    }
}

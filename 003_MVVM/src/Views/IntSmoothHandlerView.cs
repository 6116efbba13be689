/*
 * View forwarding int values with their smooth flag to its adapter.
 */
namespace MVVM.Views 
{
    public class IntSmoothHandlerView : BaseAdapterView<IntSmoothValueData>
    {
    }
}

/*
 * Condition view for int values, using the generic base unchanged.
 */
using MVVM.Views;

namespace MVVM.Views.Conditions 
{
    public class IntConditionHandlerView : ConditionHandlerView<int>
    {
    }
}

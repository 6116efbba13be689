/*
 * Condition view for float values, using the generic base unchanged.
 */
using MVVM.Views;

namespace MVVM.Views.Conditions 
{
    public class FloatConditionHandlerView : ConditionHandlerView<float>
    {
    }
}

/*
 * View that passes DateTime values to its adapter unchanged.
 */
using System;

namespace MVVM.Views 
{
    public class DateTimeHandlerView : BaseAdapterView<DateTime>
    {
    }
}

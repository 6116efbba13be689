/*
 * Closes BaseAdapterView over TimeSpan, giving a concrete view for TimeSpan values.
 */
using MVVM.Views;
using System;

namespace MVVM.Adapters.Date
{
    public class TimeSpanHandlerView : BaseAdapterView<System.TimeSpan>
    {
    }
}

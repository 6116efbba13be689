/*
 * View for any enum type, forwarding each value to its adapter.
 */
using System;

namespace MVVM.Views 
{
    public class EnumHandlerView<TEnum> : BaseAdapterView<TEnum> where TEnum : Enum
    {
    }
}

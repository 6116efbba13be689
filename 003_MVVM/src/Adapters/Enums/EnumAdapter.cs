/*
 * Abstract base for adapters whose value type is constrained to an enum.
 */
using MVVM.Adapters.Core;
using System;

namespace MVVM.Adapters.Enums
{
    public abstract class EnumAdapter<TEnum> : IAdapter<TEnum> where TEnum : Enum
    {
        public abstract void OnValueChanged(TEnum value);
    }
}

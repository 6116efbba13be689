/*
 * Specializes the generic input-field adapter for float values and adds no members.
 */
using System;

namespace MVVM.Adapters.Float
{
    [Serializable]
    public class FloatToInputFieldAdapter : Base.ValueToInputFieldAdapter<float>
    {
    }
}

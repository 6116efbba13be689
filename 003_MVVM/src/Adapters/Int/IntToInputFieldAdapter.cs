using System;

namespace MVVM.Adapters.Int
{
    /// <summary>
    /// Input-field adapter specialised for ints.
    /// </summary>
    [Serializable]
    public class IntToInputFieldAdapter : Base.ValueToInputFieldAdapter<int>
    {
    }
}

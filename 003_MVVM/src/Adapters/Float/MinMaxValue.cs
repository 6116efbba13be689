using System;

namespace MVVM.Adapters.Float
{
    /// <summary>
    /// A range, such as a slider's limits.
    /// </summary>
    [Serializable]
    public struct MinMaxValue
    {
        public float min;
        public float max;
    }
}

/*
 * Specializes the generic array adapter for MinMaxValue and adds no members.
 */
using System;
using MVVM.Adapters.Core;
using MVVM.Adapters.Float;

namespace MVVM.Adapters.MinMax
{
    [Serializable]
    public class MinMaxArrayAdapter : ArrayAdapter<MinMaxValue>
    {
    }
}

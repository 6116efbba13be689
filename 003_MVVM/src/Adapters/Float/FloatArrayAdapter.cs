/*
 * Specializes the generic array adapter for float values and adds no members of its own.
 */
using System;
using MVVM.Adapters.Core;
using UnityEngine;

namespace MVVM.Adapters.Float
{
    [Serializable]
    public class FloatArrayAdapter : ArrayAdapter<float>
    {
    }
}

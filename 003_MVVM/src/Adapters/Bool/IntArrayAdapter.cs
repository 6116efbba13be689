/*
 * Concrete int form of ArrayAdapter, letting one int value feed several adapters.
 */
using MVVM.Adapters.Core;
using System;
using UnityEngine;

namespace MVVM.Adapters.Bool
{
    [Serializable]
    public class IntArrayAdapter : ArrayAdapter<int>
    {
    }
}

/*
 * Concrete bool form of ArrayAdapter, so one bool value can feed several adapters.
 */
using MVVM.Adapters.Core;
using System;
using UnityEngine;

namespace MVVM.Adapters.Bool
{
    [Serializable]
    public class BoolArrayAdapter : ArrayAdapter<bool>
    {
    }
}

/*
 * Concrete Color form of ArrayAdapter, fanning one color out to several adapters.
 */
using MVVM.Adapters.Core;
using System;
using UnityEngine;

namespace MVVM.Adapters.Color
{
    [Serializable]
    public class ColorArrayAdapter : ArrayAdapter<UnityEngine.Color>
    {
    }
}

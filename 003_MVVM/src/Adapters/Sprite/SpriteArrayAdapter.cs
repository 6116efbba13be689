/*
 * Specializes the generic array adapter for Sprite values and adds no members.
 */
using System;
using MVVM.Adapters.Core;
using UnityEngine;

namespace MVVM.Adapters.Sprite
{
    [Serializable]
    public class SpriteArrayAdapter : ArrayAdapter<UnityEngine.Sprite>
    {
    }
}

/*
 * Switches a row of objects on like a gauge, so the first value objects are active and the rest
 * are inactive.
 */
using System;
using MVVM.Adapters.Core;
using UnityEngine;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntToActivateGameObjectArray : IAdapter<int>
    {
        [UnityEngine.Header("Activate Object whose index is less than Value, Disable rest")]
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject[] _targets;

        public void OnValueChanged(int value)
        {
            for (var i = 0; i < _targets.Length; i++)
            {
                // With 5 targets and a value of 3, indices 0 to 2 are active and 3 to 4 are
                // inactive; a value of 0 or less hides all of them.
                _targets[i].SetActive(i < value);
            }
        }
    }
}

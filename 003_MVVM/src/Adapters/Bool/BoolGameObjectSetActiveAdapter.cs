/*
 * Shows the serialized GameObject for true and hides it for false by passing the value to
 * SetActive.
 */
using MVVM.Adapters.Core;
using System;
using UnityEngine;

namespace MVVM.Adapters.Bool
{
    [Serializable]
    public class BoolGameObjectSetActiveAdapter : IAdapter<bool>
    {
        [SerializeField] private GameObject _gameObject;

        public void OnValueChanged(bool value)
        {
            _gameObject.SetActive(value);
        }
    }
}

/*
 * Makes the serialized Button clickable for true and non-interactable for false by copying the
 * value into interactable.
 */
using MVVM.Adapters.Core;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Adapters.Bool
{
    [Serializable]
    public class BoolToButtonInteractableAdapter : IAdapter<bool>
    {
        [SerializeField] private Button _button;

        public void OnValueChanged(bool value)
        {
            _button.interactable = value;
        }
    }
}

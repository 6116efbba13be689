/*
 * Writes each incoming value into a TextMeshPro input field through a composite format string.
 */
using MVVM.Adapters.Core;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace MVVM.Adapters.Base
{
    public abstract class ValueToInputFieldAdapter<T> : IAdapter<T>
    {
        [SerializeField, FormerlySerializedAs("inputField")]
        protected TMP_InputField _inputField;

        /// <summary>
        /// The value is passed as argument {0}, so with the default format the field simply shows
        /// the value's string form, e.g. 5 becomes "5".
        /// </summary>
        [SerializeField, FormerlySerializedAs("format")]
        protected string _format = "{0}";

        public void OnValueChanged(T value)
        {
            _inputField.text = string.Format(_format, value);
        }
    }
}

/*
 * Looks up a sprite by matching int key in a serialized table and assigns it to an image.
 */
using System;
using MVVM.Adapters.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntToImageFromSpriteArray : IAdapter<int>
    {
        [UnityEngine.Header("Get Sprite from array by value and set it to Image")] [UnityEngine.SerializeField]
        private IntSpriteData[] _values;

        [UnityEngine.SerializeField] private UnityEngine.UI.Image _image;

        public void OnValueChanged(int value)
        {
            // The loop does not break. With duplicate keys the last match wins, and if no key
            // matches, the image keeps its previous sprite.
            for (int i = 0; i < _values.Length; i++)
            {
                if (_values[i].value == value)
                {
                    _image.sprite = _values[i].sprite;
                }
            }
        }

        [Serializable]
        private struct IntSpriteData
        {
            public int value;
            public UnityEngine.Sprite sprite;
        }
    }
}

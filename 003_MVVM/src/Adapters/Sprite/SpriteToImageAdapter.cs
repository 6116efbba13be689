/*
 * Assigns the incoming sprite to an image and can resize the image to match it.
 */
using System;
using MVVM.Adapters.Core;
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Adapters.Sprite
{
    [Serializable]
    public class SpriteToImageAdapter : IAdapter<UnityEngine.Sprite>
    {
        public UnityEngine.UI.Image image;

        public bool setNativeSize;

        public void OnValueChanged(UnityEngine.Sprite value)
        {
            image.sprite = value;

            if (setNativeSize)
            {
                // SetNativeSize sizes the image's rect to the sprite's pixel dimensions.
                image.SetNativeSize();
            }
        }
    }
}

/*
 * Puts a Texture into a RawImage and, when setNativeSize is on, resizes the image to the texture's
 * own pixel size; any Texture is accepted, not only Texture2D.
 */
using MVVM.Adapters.Core;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
namespace MVVM.Adapters.Texture
{
    [global::System.Serializable]
    public class Texture2DToRawImageAdapter : IAdapter<UnityEngine.Texture>
    {
        public RawImage image;
        public bool setNativeSize;

        public void OnValueChanged(UnityEngine.Texture value)
        {
            image.texture = value;
            if (setNativeSize)
            {
                image.SetNativeSize();
            }
        }
    }
}

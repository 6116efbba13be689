using System;
using MVVM.Adapters.Core;

namespace MVVM.Adapters.Sprite
{
    /// <summary>
    /// Assigns the bound sprite to a world-space SpriteRenderer.
    /// </summary>
    [Serializable]
    public class SpriteToSpriteRendererAdapter : IAdapter<UnityEngine.Sprite>
    {
        public UnityEngine.SpriteRenderer renderer;

        public void OnValueChanged(UnityEngine.Sprite value)
        {
            renderer.sprite = value;
        }
    }
}

/*
 * Sprite view whose context-menu test builds a sprite from Unity's white texture with a centred
 * pivot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MVVM.Views 
{
    public class SpriteHandlerView : BaseAdapterView<Sprite>
    {
        [ContextMenu("Test")]
        public void Test()
        {
            UpdateView(Sprite.Create(Texture2D.whiteTexture, new Rect(0, 0, Texture2D.whiteTexture.width, Texture2D.whiteTexture.height), new Vector2(0.5f, 0.5f)));
        }
    }
}

/*
 * Shows or hides the inherited CanvasGroup instantly by setting alpha to 1 for true and 0 for
 * false.
 */
using MVVM.Adapters.Base;
using System;

namespace MVVM.Adapters.Bool
{
    [Serializable]
    public class BoolToCanvasGroupAdapter : ValueToCanvasGroupAdapter<bool>
    {
        public override void OnValueChanged(bool value)
        {
            _canvasGroup.alpha = value ? 1f : 0f;
        }
    }
}

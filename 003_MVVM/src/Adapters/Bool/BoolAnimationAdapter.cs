/*
 * Plays one of two named clips on a legacy Animation component, chosen by the bool value.
 */
using MVVM.Adapters.Core;
using System;
using UnityEngine;

namespace MVVM.Adapters.Bool
{
    [Serializable]
    public class BoolAnimationAdapter : IAdapter<bool>
    {
        public Animation animation;
        public string trueAnimName;
        public string falseAnimName;

        public void OnValueChanged(bool value)
        {
            PlayAnimation(value ? trueAnimName : falseAnimName);
        }

        private void PlayAnimation(string animationName = null)
        {
            // A null or empty clip name for the current value does nothing, so one side can be
            // left blank; otherwise a clip that is still playing is stopped before the new one
            // starts.
            if (!string.IsNullOrEmpty(animationName))
            {
                if (animation.isPlaying)
                    animation.Stop();

                animation.Play(animationName);
            }
        }
    }
}

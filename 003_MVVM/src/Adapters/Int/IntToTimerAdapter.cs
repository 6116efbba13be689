/*
 * Starts a countdown-style timer from each incoming int and forwards its ticks to nested adapters.
 * Every new value stops the timer in progress. Only a positive value starts a fresh one. Each tick
 * passes the tick value to the int adapter, and that value divided by the start value to the
 * optional float adapter. A UnityEvent fires when the timer ends.
 */
using System;
using MVVM.Adapters.Core;
using MVVM.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace MVVM.Adapters.Int
{
    [Serializable]
    public class IntToTimerAdapter : IAdapter<int>
    {
        /// <summary>
        /// Held as the non-generic interface so the editor can assign any adapter type; it is cast
        /// to the typed form on the first value.
        /// </summary>
        [SerializeReference, ManagedReference.ManagedReference(genericAttribute = true, genericType = typeof(int))]
        private MVVM.Adapters.Core.IAdapter _adapter;

        [SerializeReference, ManagedReference.ManagedReference(genericAttribute = true, genericType = typeof(float))]
        [Tooltip("Normilized Timer adapter")]
        private MVVM.Adapters.Core.IAdapter _adapterN;

        [SerializeField] private bool _reverse;
        [SerializeField] private UnityEngine.Events.UnityEvent _onTimerEnd;

        private TimerAsync _timer;
        private int _timerStartTime;

        private IAdapter<int> Adapter { get; set; }
        private IAdapter<float> AdapterF { get; set; }


        private bool _inited;

        public void OnValueChanged(int value)
        {
            // Both casts run once, on the first value. If a serialized adapter is not of the
            // expected generic type, the cast throws.
            if (!_inited)
            {
                Adapter = (IAdapter<int>)_adapter;
                if (_adapterN != null)
                {
                    AdapterF = (IAdapter<float>)_adapterN;
                }

                _inited = true;
            }

            // The old timer is stopped and dropped. A value of 0 or less therefore only stops the
            // timer, and the end event does not fire.
            if (_timer != null)
            {
                _timer.Stop();
                _timer = null;
            }

            if (value > 0)
            {
                _timerStartTime = value;
                _timer = new TimerAsync(_reverse);
                _timer.OnProgressEvent += OnTimerProgress;
                _timer.OnEndEvent += OnTimerEnd;
                _timer.Start(value);
            }
        }

        private void OnTimerEnd()
        {
            // Handlers are removed before the reference is cleared, so the finished timer holds no
            // callbacks into this adapter.
            _timer.OnEndEvent -= OnTimerEnd;
            _timer.OnProgressEvent -= OnTimerProgress;
            _timer = null;
            _onTimerEnd?.Invoke();
        }

        private void OnTimerProgress(int time)
        {
            Adapter.OnValueChanged(time);
            // With a start value of 30, a tick of 15 sends 0.5. The start value is always positive
            // here, so the division never has a zero denominator.
            AdapterF?.OnValueChanged((float)time / _timerStartTime);
        }
    }
}

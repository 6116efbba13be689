/*
 * Runs a countdown per received int on a Timer owned by this object; each second the main adapter
 * gets the count and the optional second adapter that count divided by the start value. Values of
 * zero or less only stop the running timer.
 */
using ManagedReference;
using MVVM.Adapters.Core;
using MVVM.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace MVVM.Views
{
	public class TimerHandlerView : BaseAdapterView<int>
	{
		[SerializeReference, ManagedReferenceAttribute(genericAttribute = true, genericType = typeof(float))]
		[Tooltip("Normilized Timer adapter")]
		private IAdapter _adapterN;
		
		[SerializeField]
		private bool _reverse;
		
		[SerializeField]
		private UnityEvent _onTimerEnd;

		private Timer _timer;
		private int _timerStartTime;
		
		protected IAdapter<float> AdapterF { get; private set; }

		protected override void Awake()
		{
			base.Awake();
			
			if(_adapterN != null)
			{
				AdapterF = (IAdapter<float>) _adapterN;
			}
		}

		protected override void UpdateView(int value)
		{
			if (_timer != null)
			{
				// Stopping raises the timer's end event, so _onTimerEnd also fires when a
				// countdown is replaced or cut short.
				_timer.Stop();
				_timer = null;
			}

			if (value > 0)
			{
				_timerStartTime = value;
				_timer = new Timer(this, _reverse);
				_timer.OnProgressEvent += OnTimerProgress;
				_timer.OnEndEvent += _onTimerEnd.Invoke;
				_timer.Start(value);
			}
		}
		
		private void OnTimerProgress(int time)
		{
			Adapter.OnValueChanged(time);
			// With reverse on, a 10-second timer after 3 seconds sends 7 and 0.7.
			AdapterF?.OnValueChanged(time / (float)_timerStartTime);
		}
	}
}

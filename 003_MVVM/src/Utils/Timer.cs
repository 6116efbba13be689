/*
 * Counts whole seconds for UI timers and reports them through start, progress and end events.
 * BaseTimer does the counting; subclasses supply a clock and a per-frame loop that calls Update
 * while the timer is not paused, Timer as a coroutine on its owner and TimerAsync as a UniTask
 * loop. Start resets the count and begins the loop, Update counts a second once the clock passes
 * the next check, and reaching the target calls Stop, which pauses and raises the end event.
 */
using System;
using System.Collections;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace MVVM.Utils 
{
	public abstract class BaseTimer : ITimer
	{
		/// <summary>
		/// When set, progress reports the seconds left instead of the seconds passed.
		/// </summary>
		public bool   reverse;
        public bool   recalculateWhenPause;
        private int   _timer;
        /// <summary>
        /// Clock time after which Update counts the next second.
        /// </summary>
        private float _nextCheckTime;
        private int   _passedTime;
        private float _pausedTime;

        public event Action     OnStartEvent;
        public event Action     OnEndEvent;     
        public event Action<int> OnProgressEvent;
        
        /// <summary>
        /// Starts true, so no loop runs before Start.
        /// </summary>
        protected bool _paused = true;
        
		public BaseTimer(){}

		public BaseTimer(bool reverse, bool recalculateWhenPause)
		{
			this.reverse              = reverse;
			this.recalculateWhenPause = recalculateWhenPause;
		}

        public virtual void Start(int time)
        {
            _passedTime = 0;
            _timer = time;
            _nextCheckTime = CurrentTime + 1;
            _paused = false;

            OnStartEvent?.Invoke();
            // Progress fires at once with 0, or with the full time when reverse is set.
            OnProgressEvent?.Invoke(GetTime());
        }
        
        protected abstract float CurrentTime { get; }

        public virtual void Stop()
        {
            _paused = true;
            
            OnEndEvent?.Invoke();
        }

        public virtual void Pause(bool status)
        {
            _paused = status;
            
            if(status)
            {
                _pausedTime = CurrentTime;
            }
            else
            {
                if(recalculateWhenPause)
                {
                    // No second is counted while paused, so the next check moves later by the
                    // paused span. For example, paused 0.4 seconds before a check, it comes 0.4
                    // seconds after resuming.
                    _nextCheckTime += CurrentTime - _pausedTime;
                    
                    OnProgressEvent?.Invoke(GetTime());
                }
            }
        }

        public void Update()
        {
            // At most one second is counted per call, and the next check is set from the current
            // time, so a late check is not caught up: a two-second frame stall counts only one
            // second.
            if(CurrentTime > _nextCheckTime)
            {
                _nextCheckTime = CurrentTime + 1;
                // With a target of 0 nothing is counted and Stop is never reached here, so the end
                // event comes only from an explicit Stop.
                if(_passedTime < _timer)
                {
                    _passedTime++;
                    OnProgressEvent?.Invoke(GetTime());
                    if(_passedTime == _timer)
                    {
                        Stop();
                    }
                }
            }
        }
        
        public int GetTime()
        {
           // For a 10-second timer after 3 ticks, reverse gives 7 and forward gives 3.
           return reverse ? _timer - _passedTime : _passedTime;
        }
        
        public BaseTimer OnStart(Action onStart)
        {
            OnStartEvent += onStart;
            return this;
        }
        
        public BaseTimer OnEnd(Action onEnd)
        {
            OnEndEvent += onEnd;
            return this;
        }
        
        public BaseTimer OnProgress(Action<int> onProgress)
        {
            OnProgressEvent += onProgress;
            return this;
        }
	}
	

    public class Timer : BaseTimer
    {
        private readonly MonoBehaviour _owner;

        /// <summary>
        /// Real time since startup, so Time.timeScale does not slow or stop the count.
        /// </summary>
        protected override float CurrentTime => Time.realtimeSinceStartup;

        public Timer(MonoBehaviour owner, bool reverse = true, bool recalculateWhenPause = true): base(reverse, recalculateWhenPause)
        {
            _owner = owner;
        }
        
        public override void Start(int time)
        {
            base.Start(time);
            // Coroutines stop when the owner is disabled or destroyed, which halts counting
            // without raising the end event.
            _owner.StartCoroutine(UpdateCoroutine());
        }
        
        public override void Pause(bool status)
        {
            base.Pause(status);
            
            if(!status)
            {
                _owner.StartCoroutine(UpdateCoroutine());
            }
        }

        private IEnumerator UpdateCoroutine()
        {
            while(!_paused)
            {
                Update();
                yield return null;
            }
        }
    }
    
	public class TimerAsync : BaseTimer
	{
		protected override float CurrentTime => Time.realtimeSinceStartup;

		public TimerAsync(bool reverse = true, bool recalculateWhenPause = true): base(reverse, recalculateWhenPause) { }

		public override void Start(int time)
        {
            base.Start(time);
            UpdateAsync();
        }
        
		/// <summary>
		/// Yields once per Update player-loop step and is not tied to any object, so it runs until
		/// the timer pauses or ends.
		/// </summary>
		private async void UpdateAsync()
        {
            while(!_paused)
            {
                Update();
                await UniTask.Yield(PlayerLoopTiming.Update);
            }
        }
        
        public override void Pause(bool status)
        {
            base.Pause(status);
            
            if(!status)
            {
                // Resuming starts a fresh loop; the old one exits once it sees the paused flag.
                UpdateAsync();
            }
        }
	}

	public static class TimerExtensions
	{
		/// <summary>
		/// Copies each progress value into the given reactive property's Value.
		/// </summary>
		public static BaseTimer OnProgress(this BaseTimer timer, ReactiveProperty<int> reactiveProperty) 
		{
			timer.OnProgressEvent += (x => reactiveProperty.Value = x);
			return timer;
		}
	}
}

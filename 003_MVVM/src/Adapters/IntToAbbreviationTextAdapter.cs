/*
 * Shows an int in a TextMeshPro label in short form, optionally inside a format string, and can
 * animate between values. OnValueChanged cancels any running animation, then either writes the
 * value at once or starts an animation from the last written value with WriteValue as the
 * callback. WriteValue picks the suffix and records the value it wrote, which becomes the start of
 * the next animation.
 */
using System;
using System.Globalization;
using System.Threading;
using Adapters;
using Cysharp.Threading.Tasks;
using PelvaRel.Utils;
using TMPro;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Adapters
{
	[Serializable]
	public class IntToAbbreviationTextAdapter : MVVM.Adapters.Core.IAdapter<int>, IDisposable
	{
		[SerializeField] private TMP_Text _text;
		[SerializeField] private string   _format;
		[SerializeField] private float    _duration;
		
		private const float BILLION  = 1_000_000_000f;
		private const float MILLION  = 1_000_000f;
		private const float THOUSAND = 1000f;
		
		private int?  _startValue;
		private int   _currentValue;
		
		private CancellationTokenSource _cancellationTokenSource;

		public void OnValueChanged(int value)
		{
			Dispose();
			
			// Only a very first value with a zero duration is written directly; after that
			// _startValue is set, so every later value takes the animation path.
			if (_startValue != null || _duration > 0)
			{
				// Linked to the label's destroy token, so the animation is cancelled when the
				// label is destroyed as well as by the next Dispose.
				_cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_text.GetCancellationTokenOnDestroy());
				AnimationUtils.AnimateValueAsync(_currentValue, value, _duration, WriteValue, _cancellationTokenSource).Forget();
			}
			else
			{
				WriteValue(value);
			}
			
			_startValue = value;
		}

		private void WriteValue(int value)
		{
			// For example, 1,234,567 gives 1.23M, 250,000 gives 250K, 99,999 stays 99999, and
			// negative values always print in full.
			if(value / BILLION >= 1)
			{
				var res = MathF.Round(value / BILLION, 3);
				SetToText($"{res.ToString(CultureInfo.InvariantCulture)}B");
			}
			else if(value / MILLION >= 1)
			{
				var res = MathF.Round(value / MILLION, 2);
				SetToText($"{res.ToString(CultureInfo.InvariantCulture)}M");
			}
			else if(value / THOUSAND >= 100)
			{
				var res = MathF.Round(value / THOUSAND, 2);
				SetToText($"{res.ToString(CultureInfo.InvariantCulture)}K");
			}
			else
			{
				SetToText(value.ToString());
			}
			
			_currentValue = value;
		}

		private void SetToText(string value)
		{
			// With a format such as "Coins: {0}", 250,000 shows as "Coins: 250K".
			_text.text = string.IsNullOrEmpty(_format) ? value : string.Format(_format, value);
		}

		public void Dispose()
		{
			if (_cancellationTokenSource != null)
			{
				_cancellationTokenSource.Cancel();
				_cancellationTokenSource.Dispose();
				_cancellationTokenSource = null;
			}
		}
	}
}

/*
 * Turns changes of an int into bool pulses: a rise triggers one serialized adapter, a fall the
 * other, each with true, and an equal value triggers neither.
 */
using ManagedReference;
using MVVM.Adapters.Core;
using UnityEngine;

namespace Adapters.IntAdapters
{
	[System.Serializable]
	public class IntSignValueAdapter : IAdapter<int>
	{
		[SerializeReference]
		[ManagedReferenceAttribute(genericAttribute = true)]
		private IAdapter _decreaseValueAdapter;

		[SerializeReference]
		[ManagedReferenceAttribute(genericAttribute = true)]
		private IAdapter _increaseValueAdapter;
		
		/// <summary>
		/// Both fields hold a non-generic IAdapter, so an adapter of another value type casts to
		/// null here and is skipped by the null-conditional calls.
		/// </summary>
		private IAdapter<bool> DecreaseValueAdapter => _decreaseValueAdapter as IAdapter<bool>;
		private IAdapter<bool> IncreaseValueAdapter => _increaseValueAdapter as IAdapter<bool>;
		
		/// <summary>
		/// Starts at zero, so a first value of 5 counts as an increase and -3 as a decrease.
		/// </summary>
		private int _currentValue;

		public void OnValueChanged(int value)
		{
			if (value > _currentValue)
			{
				IncreaseValueAdapter?.OnValueChanged(true);
			}

			if (value < _currentValue)
			{
				DecreaseValueAdapter?.OnValueChanged(true);
			}			
			
			_currentValue = value;
		}
	}
}

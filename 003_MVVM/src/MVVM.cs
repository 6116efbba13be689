/*
 * Holds serializable value types for the view layer: wrappers that pair a value with a smooth
 * flag, and ReactiveValue, which stores a value and pushes it to a serialized adapter when it
 * changes.
 */
using System;
using System.Collections.Generic;
using ManagedReference;
using MVVM.Adapters.Core;
using UnityEngine;

namespace MVVM 
{
	[Serializable]
	public abstract class SmoothValueData<T> : IEquatable<SmoothValueData<T>>
	{
		public T     value;
		public bool smooth;

		public SmoothValueData(T value, bool smooth = true)
		{
			this.value  = value;
			this.smooth = smooth;
		}
		
		/// <summary>
		/// Only value is compared, so two instances that differ only in their smooth flag are
		/// equal.
		/// </summary>
		public bool Equals(SmoothValueData<T> other)
		{
			return value.Equals(other.value);
		}
	}
	
	[Serializable]
	public class IntSmoothValueData : SmoothValueData<int>
	{
		public IntSmoothValueData(int value, bool smooth = true) : base(value, smooth) { }
	}
	
	[Serializable]
	public class FloatSmoothValueData : SmoothValueData<float>
	{
		public FloatSmoothValueData(float value, bool smooth = true) : base(value, smooth) { }
	}
   
   	[Serializable]
	public struct ReactiveValue<T>
	{
		[SerializeReference]
		[ManagedReferenceAttribute(genericAttribute = true)]
		private IAdapter _adapter;
		
		[SerializeField]
		private T _value;
		
		public T Value
		{
			get => _value;
			set
			{
				// The first assignment always notifies, even when it equals the default; after
				// that an equal value is ignored.
				if (inited)
				{
					if (!EqualityComparer<T>.Default.Equals(_value, value))
					{
						Set(value);
					}
				}
				else
				{
					Set(value);
					inited = true;
				}
			}
		}

		private bool inited;
		
		private void Set(T value)
		{
			_value = value;
			(_adapter as IAdapter<T>)?.OnValueChanged(_value);
		}
		
		/// <summary>
		/// Leaves inited untouched, so if nothing has gone through Value yet, the next assignment
		/// there still notifies.
		/// </summary>
		public void SetWithoutNotify(T value)
		{
			_value = value;
		}
	}
}

/*
 * Event view that calls its serialized event adapter's OnNotify on each UpdateView from the base
 * event view.
 */
using ManagedReference;
using UnityEngine;

namespace MVVM.Views 
{
	public class ReactiveEventHandlerView : EventView
	{
		[SerializeReference, ManagedReferenceAttribute]
		private global::Adapters.Core.IReactiveEventAdapter _adapter;

		protected global::Adapters.Core.IReactiveEventAdapter Adapter => _adapter;
		
		protected override void UpdateView()
		{
			_adapter.OnNotify();
		}
	}
}

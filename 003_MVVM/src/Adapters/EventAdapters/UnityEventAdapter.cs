/*
 * Invokes a UnityEvent set up in the inspector each time the reactive event it is attached to
 * fires.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Adapters.EventAdapters
{
    [System.Serializable]
    public class UnityEventAdapter : Core.IReactiveEventAdapter
    {
        [SerializeField] private UnityEvent _event;
        
        public void OnNotify()
        {
            _event.Invoke();
        }
    }
}

/*
 * An adapter for notifications without a payload: OnNotify takes no value, unlike IAdapter<T>.
 */
namespace Adapters.Core
{
    public interface IReactiveEventAdapter : MVVM.Adapters.Core.IAdapter
    {
        void OnNotify();
    }
}

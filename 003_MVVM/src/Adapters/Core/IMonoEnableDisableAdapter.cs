/*
 * An adapter that also receives enable and disable hooks, with OnEnable being passed a value.
 */
namespace MVVM.Adapters.Core
{
    public interface IMonoEnableDisableAdapter<T> : IAdapter<T>
    {
        void OnEnable(T value);
        void OnDisable();
    }
}

/*
 * An adapter that also receives start and destroy hooks, with OnStart being passed a value.
 */
namespace MVVM.Adapters.Core
{
    public interface IMonoLifetimeAdapter<T> : IAdapter<T>
    {
        void OnStart(T value);
        void OnDestroy();
    }
}

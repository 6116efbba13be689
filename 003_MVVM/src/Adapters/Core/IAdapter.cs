namespace MVVM.Adapters.Core
{
    /// <summary>
    /// Contravariant, so an IAdapter&lt;object&gt; can be used as an IAdapter&lt;string&gt;.
    /// </summary>
    public interface IAdapter<in T> : IAdapter
    {
        void OnValueChanged(T value);
    }

    /// <summary>
    /// The non-generic base of every adapter, so that [SerializeReference] fields can hold any of them.
    /// </summary>
    public interface IAdapter
    {
    }
}

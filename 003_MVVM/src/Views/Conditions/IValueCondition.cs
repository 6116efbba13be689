namespace MVVM.Views.Conditions
{
    /// <summary>
    /// Condition evaluated against a typed value.
    /// </summary>
    public interface IValueCondition<in T> : ICondition
    {
        bool Check(T value);
    }

    /// <summary>
    /// The non-generic base of conditions, so that [SerializeReference] fields can hold any of them.
    /// </summary>
    public interface ICondition
    {
    }
}

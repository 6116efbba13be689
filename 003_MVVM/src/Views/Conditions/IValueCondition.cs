namespace MVVM.Views.Conditions
{
    /// <summary>
    /// Condition evaluated against a typed value.
    /// </summary>
    public interface IValueCondition<in T> : ICondition
    {
        bool Check(T value);
    }
}

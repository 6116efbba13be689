/*
 * The comparison operators a condition can choose from when testing a value.
 */
namespace MVVM.Views.Conditions
{
    public enum CompareType
    {
        Greater,
        Equal,
        Less,
        NotEqual,
        GreaterAndEqual,
        LessAndEqual
    }
}

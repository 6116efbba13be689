/*
 * Binds string values to an input field through the generic input-field base.
 */
using MVVM.Adapters.Base;

// ReSharper disable once CheckNamespace
namespace MVVM.Adapters.String
{
    [global::System.Serializable]
    public class StringToInputFieldAdapter : ValueToInputFieldAdapter<string>
    {
    }
}

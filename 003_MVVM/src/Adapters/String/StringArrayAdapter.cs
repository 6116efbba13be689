using MVVM.Adapters.Core;

// ReSharper disable once CheckNamespace
namespace MVVM.Adapters.String
{
	/// <summary>
	/// ArrayAdapter bound to string.
	/// </summary>
	[global::System.Serializable]
	public class StringArrayAdapter : ArrayAdapter<string>
	{
	}
}

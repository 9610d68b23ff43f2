#region Using Directives
using Ixriren.Framework.Services.Configuration;
#endregion

namespace Ixriren.Framework.Services.Log
{
	/// <summary>
	/// Encapsulate a Ixriren .NET traceable entity (or subsystem). It is primarily used to define where to put messages :
	/// <list type="ordered">
	/// <item>destination, such as file, service, etc...</item>
	/// <item>on which log levels</item>
	/// <item>on which log categories (aka features within the traceable entity. i.e Database, Table data upgrade, etc...).</item>
	/// </list>
	/// </summary>
	/// <remarks>This is essentially a specialized "Category".</remarks>
	internal class RootLogSourceInstance : LogSourceInstanceBase
	{
		/// <summary>
		/// The root source always takes the reserved root code, so every root instance shares one
		/// TraceSource name whatever the definition holds.
		/// </summary>
		internal RootLogSourceInstance(LogService logService, LogSourceConfigurationElement definition)
			: base(logService, RootLogSourceReference.Instance.SourceCode, definition)
		{
		}
	}
}

#region Using Directives
using System;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Diagnostics;
#endregion

namespace Ixriren.Framework.Services.Log
{
	/// <summary>
	/// Extension methods for the interface ILogService.
	/// </summary>
	public static class ILogServiceExtensions
	{
		/// <summary>
		/// Returns a new non-null LogSource using the specified type to give its name (the LogSource name).
		/// </summary>
		/// <typeparam name="T">Type of dummy object used in 'new'.</typeparam>
		/// <returns>a new non-null LogSource using the specified type to give its name.</returns>
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Design choice in Ixriren .NET to use generics to specify a type to be used by the method.")]
		public static ILogSource GetLogSource<T>(this ILogService logService)
			where T : LogSourceReference, new()
		{
			Check.CheckIsNotNull<ILogService>(logService, () => Check.ThrowNull("logService"));

			return logService.GetLogSource(new T().SourceCode);
		}
	}
}

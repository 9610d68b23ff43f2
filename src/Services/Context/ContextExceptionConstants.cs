using System.Globalization;
using System.Resources;
using Ixriren.Framework;
using Ixriren.Framework.Services.Context;

namespace Ixriren.Framework.Services.Context
{
	/// <summary>
	/// ContextExceptionConstants manages context exception id, cause and toDo.
	/// This class aims to be a helper for FrameworkException creation (especialy factory methods),
	/// all constant fields provide an uniq identifier.
	/// It allows you to use resources catalog to retrieve references documentation.
	/// </summary>
	public static class ContextExceptionConstants
	{
		/// <summary>ContextException thrown when a strategy is ReadWrite and there's no specialized context on service.</summary>
		public static string StrategyError_Id { get { return "CBP50218"; } }

		/// <summary>ContextException thrown when a strategy is ReadWrite and there's no specialized context on service.</summary>
		public static string StrategyError_Cause { get { return Ixriren.Framework.Services.Context.ExceptionResources.Context.StrategyError_Cause; } }

		/// <summary>ContextException thrown when a strategy is ReadWrite and there's no specialized context on service.</summary> 
		public static string StrategyError_ToDo { get { return Ixriren.Framework.Services.Context.ExceptionResources.Context.StrategyError_ToDo; } }

		/// <summary>ContextException thrown when a nocreate strategy is set and there's no context yet on service.</summary>
		public static string MissingThreadContext_Id { get { return "CBP50219"; } }

		/// <summary>ContextException thrown when a nocreate strategy is set and there's no context yet on service.</summary>
		public static string GetMissingThreadContext_Cause(object arg0, object arg1)
		{
			// Formats with the current UI culture; the resource string takes two positional
			// arguments.
			return string.Format(CultureInfo.CurrentCulture, Ixriren.Framework.Services.Context.ExceptionResources.Context.MissingThreadContext_Cause, arg0, arg1);
		}

		/// <summary>ContextException thrown when a nocreate strategy is set and there's no context yet on service.</summary> 
		public static string MissingThreadContext_ToDo { get { return Ixriren.Framework.Services.Context.ExceptionResources.Context.MissingThreadContext_ToDo; } }

		/// <summary>ContextException thrown when a nocreate strategy is set and there's no context yet on service.</summary>
		public static string MissingSharedContext_Id { get { return "CBP50220"; } }

		/// <summary>ContextException thrown when a nocreate strategy is set and there's no context yet on service.</summary>
		public static string GetMissingSharedContext_Cause(object arg0)
		{
			// The resource string takes one positional argument, formatted with the current
			// culture.
			return string.Format(CultureInfo.CurrentCulture, Ixriren.Framework.Services.Context.ExceptionResources.Context.MissingSharedContext_Cause, arg0);
		}

		/// <summary>ContextException thrown when a nocreate strategy is set and there's no context yet on service.</summary> 
		public static string MissingSharedContext_ToDo { get { return Ixriren.Framework.Services.Context.ExceptionResources.Context.MissingSharedContext_ToDo; } }
	}
}

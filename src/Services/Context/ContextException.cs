using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Ixriren.Framework;
using Ixriren.Framework.Services.Context;

namespace Ixriren.Framework.Services.Context
{
	/// <summary>
	/// ContextException is the exception raised by the context service.
	/// This class should only be instantiated by its child classes.
	///
	/// ContextException provides several factory methods,
	/// one for each exception identifier.  They must be used to instantiate
	/// exceptions by their identifier.
	/// </summary>
	[Serializable]
	[GeneratedCodeAttribute("CbpExceptionConstantsGenerator", "10.3.3.107")]
	public class ContextException : FrameworkException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:ContextException"/> class with a specified error
		/// message, cause and solution.
		/// </summary> 
		[ExcludeFromCodeCoverage]
		protected ContextException(string id, string cause, string toDo)
			: this(id, cause, toDo, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ContextException"/> class with a specified error
		/// message, cause and solution, and inner exception.
		/// </summary>
		protected ContextException(string id, string cause, string toDo, Exception inner)
			: base(id, cause, toDo, inner)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:ContextException"/> class with serialized data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected ContextException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#region Factory methods

		/// <summary>
		/// ContextException thrown when a strategy is ReadWrite and there's no specialized context on service.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static ContextException Create_StrategyError()
		{
			return Create_StrategyError(null);
		}

		/// <summary>
		/// ContextException thrown when a strategy is ReadWrite and there's no specialized context on service.
		/// </summary>
		public static ContextException Create_StrategyError(Exception inner)
		{
			string id = ContextExceptionConstants.StrategyError_Id;
			string cause = ContextExceptionConstants.StrategyError_Cause;
			string toDo = ContextExceptionConstants.StrategyError_ToDo;

			return new ContextException(id, cause, toDo, inner);
		}

		/// <summary>
		/// ContextException thrown when a nocreate strategy is set and there's no context yet on service.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static ContextException Create_MissingThreadContext(object arg0, object arg1)
		{
			return Create_MissingThreadContext(arg0, arg1, null);
		}

		/// <summary>
		/// ContextException thrown when a nocreate strategy is set and there's no context yet on service.
		/// </summary>
		public static ContextException Create_MissingThreadContext(object arg0, object arg1, Exception inner)
		{
			string id = ContextExceptionConstants.MissingThreadContext_Id;
			string cause = ContextExceptionConstants.GetMissingThreadContext_Cause(arg0, arg1);
			string toDo = ContextExceptionConstants.MissingThreadContext_ToDo;

			return new ContextException(id, cause, toDo, inner);
		}

		/// <summary>
		/// ContextException thrown when a nocreate strategy is set and there's no context yet on service.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static ContextException Create_MissingSharedContext(object arg0)
		{
			return Create_MissingSharedContext(arg0, null);
		}

		/// <summary>
		/// ContextException thrown when a nocreate strategy is set and there's no context yet on service.
		/// </summary>
		public static ContextException Create_MissingSharedContext(object arg0, Exception inner)
		{
			string id = ContextExceptionConstants.MissingSharedContext_Id;
			string cause = ContextExceptionConstants.GetMissingSharedContext_Cause(arg0);
			string toDo = ContextExceptionConstants.MissingSharedContext_ToDo;

			return new ContextException(id, cause, toDo, inner);
		}

		#endregion
	}
}

#region Using Directives
using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
#endregion

namespace Ixriren.Framework.Services.Log
{
	/// <summary>
	/// LogException which is a check exception from the CBP.
	/// </summary>
	[Serializable]
	[GeneratedCode("CbpExceptionConstantsGenerator", "10.8.1.1167")]
	public class LogException : FrameworkException
	{
		/// <summary>
		/// Constructor for LogException.
		/// </summary>
		/// <param name="id">The id of the exception.</param>
		/// <param name="cause">The cause of the exception.</param>
		/// <param name="toDo">The toDo - can be null.</param>
		[ExcludeFromCodeCoverage]
		protected LogException(string id, string cause, string toDo) : this(id, cause, toDo, null)
		{
		}

		/// <summary>
		/// Constructor for LogException.
		/// </summary>
		/// <param name="id">The id of the exception.</param>
		/// <param name="cause">The cause of the exception.</param>
		/// <param name="toDo">The toDo - can be null.</param>
		/// <param name="inner">The inner exception, can be null.</param>
		protected LogException(string id, string cause, string toDo, Exception inner) : base(id, cause, toDo, inner)
		{
		}
		/// <summary>
		/// Constructor for LogException.
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		[ExcludeFromCodeCoverage]
		protected LogException(SerializationInfo info, StreamingContext context) : base(info, context) {}

		/// <summary>
		/// Creates an instance of LogException for the message LOG_LISTENER_NOT_FOUND.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static LogException Create_LOG_LISTENER_NOT_FOUND(object arg0)
		{
			return Create_LOG_LISTENER_NOT_FOUND(arg0, null);
		}
		/// <summary>
		/// Creates an instance of LogException for the message LOG_LISTENER_NOT_FOUND.
		/// </summary>
		public static LogException Create_LOG_LISTENER_NOT_FOUND(object arg0, Exception inner)
		{
			string id = LogExceptionConstants.LOG_LISTENER_NOT_FOUND_Id;
			string cause = LogExceptionConstants.GetLOG_LISTENER_NOT_FOUND_Cause(arg0);
			string toDo = LogExceptionConstants.LOG_LISTENER_NOT_FOUND_ToDo;

			return new LogException(id, cause, toDo, inner);
		}

		/// <summary>
		/// Creates an instance of LogException for the message LOG_ROOT_RESERVED.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static LogException Create_LOG_ROOT_RESERVED()
		{
			return Create_LOG_ROOT_RESERVED(null);
		}
		/// <summary>
		/// Creates an instance of LogException for the message LOG_ROOT_RESERVED.
		/// </summary>
		public static LogException Create_LOG_ROOT_RESERVED(Exception inner)
		{
			string id = LogExceptionConstants.LOG_ROOT_RESERVED_Id;
			string cause = LogExceptionConstants.LOG_ROOT_RESERVED_Cause;
			string toDo = LogExceptionConstants.LOG_ROOT_RESERVED_ToDo;

			return new LogException(id, cause, toDo, inner);
		}
	}
}

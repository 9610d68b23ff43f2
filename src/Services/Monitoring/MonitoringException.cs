using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Ixriren.Framework.Services.Monitoring
{
	/// <summary>
	/// The exception that is thrown when an exception occurs while using the monitoring features.
	/// </summary>
	[Serializable]
	[GeneratedCode("CbpExceptionConstantsGenerator", "10.3.3.107")]
	public class MonitoringException : FrameworkException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MonitoringException"/> class.
		/// </summary>
		/// <param name="id">Exception identifier.</param>
		/// <param name="cause">Cause for the exception.</param>
		/// <param name="toDo">Resolution for the exception.</param>
		[ExcludeFromCodeCoverage]
		protected MonitoringException(string id, string cause, string toDo)
			: this(id, cause, toDo, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MonitoringException"/> class.
		/// </summary>
		/// <param name="id">Exception identifier.</param>
		/// <param name="cause">Cause for the exception.</param>
		/// <param name="toDo">Resolution for the exception.</param>
		/// <param name="inner">Exception which caused this exception to be thrown.</param>
		protected MonitoringException(string id, string cause, string toDo, Exception inner)
			: base(id, cause, toDo, inner)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MonitoringException"/> class with serialized data.
		/// </summary>
		/// <param name="info">Info to deserialize the exception from.</param>
		/// <param name="context">Semantic context to deserialize the exception from.</param>
		[ExcludeFromCodeCoverage]
		protected MonitoringException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Creates a new <see cref="MonitoringException"/> with id 'GetAttributeValueError'.
		/// </summary>
		/// <param name="arg0">Message part.</param>
		/// <param name="arg1">Message part.</param>
		/// <returns><see cref="MonitoringException"/> instance.</returns>
		[ExcludeFromCodeCoverage]
		public static MonitoringException Create_GetAttributeValueError(object arg0, object arg1)
		{
			return Create_GetAttributeValueError(arg0, arg1, null);
		}

		/// <summary>
		/// Creates a new <see cref="MonitoringException"/> with id 'GetAttributeValueError'.
		/// </summary>
		/// <param name="arg0">Message part.</param>
		/// <param name="arg1">Message part.</param>
		/// <param name="inner">Exception that is the cause of the current exception, or a null reference</param>
		/// <returns><see cref="MonitoringException"/> instance.</returns>
		public static MonitoringException Create_GetAttributeValueError(object arg0, object arg1, Exception inner)
		{
			string id = MonitoringExceptionConstants.GetAttributeValueError_Id;
			string cause = MonitoringExceptionConstants.GetGetAttributeValueError_Cause(arg0, arg1);
			string toDo = MonitoringExceptionConstants.GetGetAttributeValueError_ToDo(arg0);
			return new MonitoringException(id, cause, toDo, inner);
		}

		/// <summary>
		/// Creates a new <see cref="MonitoringException"/> with id 'InvalidProtocol'.
		/// </summary>
		/// <param name="arg0">Message part.</param>
		/// <returns><see cref="MonitoringException"/> instance.</returns>
		[ExcludeFromCodeCoverage]
		public static MonitoringException Create_InvalidProtocol(object arg0)
		{
			return Create_InvalidProtocol(arg0, null);
		}

		/// <summary>
		/// Creates a new <see cref="MonitoringException"/> with id 'InvalidProtocol'.
		/// </summary>
		/// <param name="arg0">Message part.</param>
		/// <param name="inner">Exception that is the cause of the current exception, or a null reference</param>
		/// <returns><see cref="MonitoringException"/> instance.</returns>
		public static MonitoringException Create_InvalidProtocol(object arg0, Exception inner)
		{
			string id = MonitoringExceptionConstants.InvalidProtocol_Id;
			string cause = MonitoringExceptionConstants.GetInvalidProtocol_Cause(arg0);
			string toDo = MonitoringExceptionConstants.InvalidProtocol_ToDo;
			return new MonitoringException(id, cause, toDo, inner);
		}

		/// <summary>
		/// Creates a new <see cref="MonitoringException"/> with id 'InvalidAggregationType'.
		/// </summary>
		/// <param name="arg0">Message part.</param>
		/// <returns><see cref="MonitoringException"/> instance.</returns>
		[ExcludeFromCodeCoverage]
		public static MonitoringException Create_InvalidAggregationType(object arg0)
		{
			return Create_InvalidAggregationType(arg0, null);
		}

		/// <summary>
		/// Creates a new <see cref="MonitoringException"/> with id 'InvalidAggregationType'.
		/// </summary>
		/// <param name="arg0">Message part.</param>
		/// <param name="inner">Exception that is the cause of the current exception, or a null reference</param>
		/// <returns><see cref="MonitoringException"/> instance.</returns>
		public static MonitoringException Create_InvalidAggregationType(object arg0, Exception inner)
		{
			string id = MonitoringExceptionConstants.InvalidAggregationType_Id;
			string cause = MonitoringExceptionConstants.GetInvalidAggregationType_Cause(arg0);
			string toDo = MonitoringExceptionConstants.InvalidAggregationType_ToDo;
			return new MonitoringException(id, cause, toDo, inner);
		}

		/// <summary>
		/// Creates a new <see cref="MonitoringException"/> with id 'InvalidFeatureHealthStatus'.
		/// </summary>
		/// <param name="arg0">Message part.</param>
		/// <returns><see cref="MonitoringException"/> instance.</returns>
		[ExcludeFromCodeCoverage]
		public static MonitoringException Create_InvalidFeatureHealthStatus(object arg0)
		{
			return Create_InvalidFeatureHealthStatus(arg0, null);
		}

		/// <summary>
		/// Creates a new <see cref="MonitoringException"/> with id 'InvalidFeatureHealthStatus'.
		/// </summary>
		/// <param name="arg0">Message part.</param>
		/// <param name="inner">Exception that is the cause of the current exception, or a null reference</param>
		/// <returns><see cref="MonitoringException"/> instance.</returns>
		public static MonitoringException Create_InvalidFeatureHealthStatus(object arg0, Exception inner)
		{
			string id = MonitoringExceptionConstants.InvalidFeatureHealthStatus_Id;
			string cause = MonitoringExceptionConstants.GetInvalidFeatureHealthStatus_Cause(arg0);
			string toDo = MonitoringExceptionConstants.InvalidFeatureHealthStatus_ToDo;
			return new MonitoringException(id, cause, toDo, inner);
		}

		/// <summary>
		/// Creates a new <see cref="MonitoringException"/> with id 'MonitoringStarted'.
		/// </summary>
		/// <returns><see cref="MonitoringException"/> instance.</returns>
		[ExcludeFromCodeCoverage]
		public static MonitoringException Create_MonitoringStarted()
		{
			return Create_MonitoringStarted(null);
		}

		/// <summary>
		/// Creates a new <see cref="MonitoringException"/> with id 'MonitoringStarted'.
		/// </summary>
		/// <param name="inner">Exception that is the cause of the current exception, or a null reference</param>
		/// <returns><see cref="MonitoringException"/> instance.</returns>
		public static MonitoringException Create_MonitoringStarted(Exception inner)
		{
			string id = MonitoringExceptionConstants.MonitoringStarted_Id;
			string cause = MonitoringExceptionConstants.MonitoringStarted_Cause;
			string toDo = MonitoringExceptionConstants.MonitoringStarted_ToDo;
			return new MonitoringException(id, cause, toDo, inner);
		}

		/// <summary>
		/// Creates a new <see cref="MonitoringException"/> with id 'MonitoringNotStarted'.
		/// </summary>
		/// <returns><see cref="MonitoringException"/> instance.</returns>
		[ExcludeFromCodeCoverage]
		public static MonitoringException Create_MonitoringNotStarted()
		{
			return Create_MonitoringNotStarted(null);
		}

		/// <summary>
		/// Creates a new <see cref="MonitoringException"/> with id 'MonitoringNotStarted'.
		/// </summary>
		/// <param name="inner">Exception that is the cause of the current exception, or a null reference</param>
		/// <returns><see cref="MonitoringException"/> instance.</returns>
		public static MonitoringException Create_MonitoringNotStarted(Exception inner)
		{
			string id = MonitoringExceptionConstants.MonitoringNotStarted_Id;
			string cause = MonitoringExceptionConstants.MonitoringNotStarted_Cause;
			string toDo = MonitoringExceptionConstants.MonitoringNotStarted_ToDo;
			return new MonitoringException(id, cause, toDo, inner);
		}
	}
}

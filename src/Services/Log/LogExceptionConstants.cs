#region Using Directives
using System;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
#endregion

namespace Ixriren.Framework.Services.Log
{
	/// <summary>
	/// Constants definition for LogException.
	/// </summary>
	public static class LogExceptionConstants
	{
		/// <summary>
		/// LOG_LISTENER_NOT_FOUND_Id.
		/// </summary> 
		public static string LOG_LISTENER_NOT_FOUND_Id { get { return @"CBP50204"; } }
		/// <summary>
		/// LOG_LISTENER_NOT_FOUND_Cause.
		/// </summary>
		public static string GetLOG_LISTENER_NOT_FOUND_Cause(object arg0) { return String.Format(CultureInfo.CurrentCulture, global::Ixriren.Framework.Services.Log.ExceptionResources.Log.LOG_LISTENER_NOT_FOUND_Cause, arg0); }
		/// <summary>
		/// LOG_LISTENER_NOT_FOUND_ToDo.
		/// </summary> 
		public static string LOG_LISTENER_NOT_FOUND_ToDo { get { return global::Ixriren.Framework.Services.Log.ExceptionResources.Log.LOG_LISTENER_NOT_FOUND_ToDo; } }
		/// <summary>
		/// LOG_ROOT_RESERVED_Id.
		/// </summary> 
		public static string LOG_ROOT_RESERVED_Id { get { return @"CBP50209"; } }
		/// <summary>
		/// LOG_ROOT_RESERVED_Cause.
		/// </summary> 
		public static string LOG_ROOT_RESERVED_Cause { get { return global::Ixriren.Framework.Services.Log.ExceptionResources.Log.LOG_ROOT_RESERVED_Cause; } }
		/// <summary>
		/// LOG_ROOT_RESERVED_ToDo.
		/// </summary> 
		public static string LOG_ROOT_RESERVED_ToDo { get { return global::Ixriren.Framework.Services.Log.ExceptionResources.Log.LOG_ROOT_RESERVED_ToDo; } }
	}
}

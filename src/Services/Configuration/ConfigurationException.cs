/*
 * Defines the exception raised by the configuration services. Callers build it through the static
 * factory, which reads the identifier, cause and to-do strings from
 * ConfigurationExceptionConstants and passes them, with an optional inner exception, to the
 * FrameworkException base.
 */
#region Using directives

using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Ixriren.Framework.Configuration;

#endregion

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// [en] Exception class for the Configuration Services.<br/>
	/// [fr] Classe d'exceptions pour les services de configuration.
	/// </summary>
	[Serializable]
	[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	public class ConfigurationException : FrameworkException
	{
		#region Constructor

		/// <summary>
		/// Chains to the four-argument constructor with a null inner exception.
		/// </summary>
		protected ConfigurationException(string id, string cause, string toDo)
			: this(id, cause, toDo, null)
		{}

		protected ConfigurationException(string id, string cause, string toDo, Exception inner)
			: base(id, cause, toDo, inner)
		{}

		/// <summary>
		/// Deserialization constructor.<br/>
		/// </summary>
		protected ConfigurationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{}

		#endregion

		#region Factory Methods

		public static ConfigurationException Create_EX_INVALID_ATTRIBUTE_VALUE_CAUSE()
		{
			// Delegates to the overload below with a null inner exception, so both factory paths
			// build the exception the same way.
			return Create_EX_INVALID_ATTRIBUTE_VALUE_CAUSE(null);
		}

		public static ConfigurationException Create_EX_INVALID_ATTRIBUTE_VALUE_CAUSE(Exception inner)
		{
			// The identifier is a fixed literal, while the cause and to-do texts come from
			// resources through the constants class.
			string id = ConfigurationExceptionConstants.EX_INVALID_ATTRIBUTE_VALUE_CAUSE_Id;
			string cause = ConfigurationExceptionConstants.EX_INVALID_ATTRIBUTE_VALUE_CAUSE_Cause;
			string toDo = ConfigurationExceptionConstants.EX_INVALID_ATTRIBUTE_VALUE_CAUSE_ToDo;

			return new ConfigurationException(id, cause, toDo, inner);
		}

		#endregion
	}
}

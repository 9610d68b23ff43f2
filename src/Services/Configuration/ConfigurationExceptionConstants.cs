/*
 * Supplies the identifier, cause and to-do strings that ConfigurationException's factory passes to
 * its constructor.
 */
#region Using directives


#endregion

namespace Ixriren.Framework.Services.Configuration
{
	/// <summary>
	/// Contains the internal constants required to produce Configuration exception.
	/// </summary>
	public static class ConfigurationExceptionConstants
	{
		#region Properties

		public static string EX_INVALID_ATTRIBUTE_VALUE_CAUSE_Id
		{
			// Fixed identifier, the same on every call.
			get { return "CBP50403"; }
		}

		public static string EX_INVALID_ATTRIBUTE_VALUE_CAUSE_Cause
		{
			// Looked up in ExceptionResources.Configuration on each get rather than cached here.
			get { return ExceptionResources.Configuration.EX_INVALID_ATTRIBUTE_VALUE_CAUSE_Cause; }
		}

		public static string EX_INVALID_ATTRIBUTE_VALUE_CAUSE_ToDo
		{
			get { return ExceptionResources.Configuration.EX_INVALID_ATTRIBUTE_VALUE_CAUSE_ToDo; }
		}

		#endregion
	}
}

/*
 * Formats each of four CbpMessageID console templates with a single argument in the current
 * culture, and returns the stack header text unchanged. These produce the same strings that
 * CbpConsole builds inline when it describes an exception.
 */
using System.Globalization;

namespace Ixriren.Framework.Console
{
	internal static class CbpMessageIDConstants
	{
		public static string GetConsoleMessageCode(object arg0)
		{
			return string.Format( CultureInfo.CurrentCulture, CbpMessageID.ConsoleMessageCode, arg0);
		}
		
		public static string GetConsoleMessageException(object arg0)
		{
			return string.Format( CultureInfo.CurrentCulture, CbpMessageID.ConsoleMessageException, arg0);
		}
		
		public static string GetConsoleMessageExceptionAction(object arg0)
		{
			return string.Format( CultureInfo.CurrentCulture, CbpMessageID.ConsoleMessageExceptionAction, arg0);
		}
		
		public static string ConsoleMessageExceptionStack
		{
			get
			{
				return CbpMessageID.ConsoleMessageExceptionStack;
			}
		}
		
		public static string GetConsoleMessageExceptionToDo(object arg0)
		{
			return string.Format( CultureInfo.CurrentCulture, CbpMessageID.ConsoleMessageExceptionToDo, arg0);
		}
		
	}
}

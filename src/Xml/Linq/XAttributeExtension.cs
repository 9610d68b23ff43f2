/*
 * Reads an attribute's text, treating a null attribute as absent: the string form returns null,
 * and the typed forms return the default or convert the text with the shared XPath converter.
 */
using System.Xml.Linq;
using Ixriren.Framework.Xml.XPath;

namespace Ixriren.Framework.Xml.Linq
{
	public static class XAttributeExtension
	{
		public static string GetValue(this XAttribute that)
		{
			if (that == null)
			{
				return null;
			}

			return that.Value;
		}

		public static T GetValue<T>(this XAttribute that)
		{
			return that.GetValue<T>(default(T));
		}

		public static T GetValue<T>(this XAttribute that, T defaultValue)
		{
			string value = that.GetValue();
			if (value == null)
			{
				return defaultValue;
			}

			return XNodeExtension.Convert<T>(value);
		}
	}
}

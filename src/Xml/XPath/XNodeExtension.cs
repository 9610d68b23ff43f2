/*
 * Evaluates XPath against LINQ to XML nodes and converts each result to a simple type. The
 * expression overload does the work; the string overloads compile the expression with an optional
 * namespace resolver, and the single-value overloads take the first result. A node set yields one
 * value per element, attribute or text node; a scalar result yields one value. Text goes through
 * Convert, which the attribute extensions also use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Ixriren.Framework.Linq;

namespace Ixriren.Framework.Xml.XPath
{
    public static class XNodeExtension
    {
        /// <summary>
        /// Because this is an iterator, the null check and type check run only when enumeration
        /// begins, not at the call.
        /// </summary>
        public static IEnumerable<T> XPathSelectValues<T>(this XNode that, XPathExpression expression)
        {
            if (that == null)
            {
                throw new ArgumentNullException("that");
            }

			CheckSupport<T>();

			var navigator = that.CreateNavigator();
			// Evaluate returns either an XPathNodeIterator for node sets or a double, string or
			// boolean for other expressions.
			object result = navigator.Evaluate(expression);
			if (result == null)
			{
				yield break;
			}

			// retrieve value, depending on return type
			if (expression.ReturnType == XPathResultType.NodeSet)
			{
				var iterator = result as XPathNodeIterator;
				var objects = iterator.ToEnumerable<XObject>().Select(xObject =>
							  {
								  switch (xObject.NodeType)
								  {
									  case XmlNodeType.Element:
										  return ((XElement)xObject).Value;
									  case XmlNodeType.Attribute:
										  return ((XAttribute)xObject).Value;
									  case XmlNodeType.Text:
										  return ((XText)xObject).Value;
									  default:
										  // Comments, processing instructions and other node kinds
										  // stop the enumeration with an exception naming the node
										  // type.
										  throw new NotSupportedException(xObject.NodeType.ToString());
								  }
							  });

				foreach (var value in objects)
				{
					yield return Convert<T>(value);
				}
			}
			else
			{
				// A scalar such as count(//a) returning 3.0 is converted once; for int its text
				// "3" becomes 3.
				yield return Convert<T>(result);
			}
		}

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x", Justification = "XLinq extension")]
		public static IEnumerable<T> XPathSelectValues<T>(this XNode that, string xPath)
		{
			return that.XPathSelectValues<T>(xPath, null);
		}

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x", Justification = "XLinq extension")]
		public static IEnumerable<T> XPathSelectValues<T>(this XNode that, string xPath, IXmlNamespaceResolver resolver)
		{
			if (that == null)
			{
				throw new ArgumentNullException("that");
			}

			// Checked here as well, so an unsupported T fails at the call, before the expression
			// is compiled, rather than at first enumeration.
			CheckSupport<T>();

			return that.XPathSelectValues<T>(XPathExpression.Compile(xPath, resolver));
		}

		public static T XPathSelectValue<T>(this XNode that, XPathExpression expression)
		{
			if (that == null)
			{
				throw new ArgumentNullException("that");
			}

			// FirstOrDefault makes a missing match look the same as a default value, for example 0
			// for int or null for string.
			return that.XPathSelectValues<T>(expression).FirstOrDefault();
		}

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x", Justification = "Linq extension")]
		public static T XPathSelectValue<T>(this XNode that, string xPath)
		{
			return that.XPathSelectValue<T>(xPath, null);
		}

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "x", Justification = "XLinq extension")]
		public static T XPathSelectValue<T>(this XNode that, string xPath, IXmlNamespaceResolver resolver)
		{
			if (that == null)
			{
				throw new ArgumentNullException("that");
			}

			return that.XPathSelectValues<T>(xPath, resolver).FirstOrDefault();
		}

		/// <summary>
		/// Allows only the 18 listed types; enums and nullable types are rejected here even though
		/// Convert can parse enums.
		/// </summary>
		private static void CheckSupport<T>()
		{
			Type type = typeof(T);
			if (type.Equals(typeof(bool)) ||
				type.Equals(typeof(byte)) ||
				type.Equals(typeof(char)) ||
				type.Equals(typeof(DateTime)) ||
				type.Equals(typeof(DateTimeOffset)) ||
				type.Equals(typeof(Guid)) ||
				type.Equals(typeof(decimal)) ||
				type.Equals(typeof(double)) ||
				type.Equals(typeof(short)) ||
				type.Equals(typeof(int)) ||
				type.Equals(typeof(long)) ||
				type.Equals(typeof(sbyte)) ||
				type.Equals(typeof(float)) ||
				type.Equals(typeof(string)) ||
				type.Equals(typeof(TimeSpan)) ||
				type.Equals(typeof(ushort)) ||
				type.Equals(typeof(uint)) ||
				type.Equals(typeof(ulong)))
			{
				return;
			}

			throw new NotSupportedException("Unsupported type.");
		}

		internal static T Convert<T>(object value)
		{
			if (value == null)
			{
				return default(T);
			}

			Type type = typeof(T);
			object result = value;
			if (type.Equals(typeof(bool)))
			{
				// XPath boolean results are already bool and pass through; text is parsed by XML
				// rules, which accept "true", "false", "1" and "0".
				result = value is bool ? value : XmlConvert.ToBoolean(value.ToString());
			}
			else if (type.Equals(typeof(byte)))
			{
				result = XmlConvert.ToByte(value.ToString());
			}
			else if (type.Equals(typeof(char)))
			{
				result = XmlConvert.ToChar(value.ToString());
			}
			else if (type.Equals(typeof(DateTime)))
			{
				// Unspecified mode keeps the parsed time without converting it to local time or
				// UTC.
				result = XmlConvert.ToDateTime(value.ToString(), XmlDateTimeSerializationMode.Unspecified);
			}
			else if (type.Equals(typeof(DateTimeOffset)))
			{
				result = XmlConvert.ToDateTimeOffset(value.ToString());
			}
			else if (type.Equals(typeof(Guid)))
			{
				result = XmlConvert.ToGuid(value.ToString());
			}
			else if (type.Equals(typeof(decimal)))
			{
				// A double from an XPath number is left for the final ChangeType to turn into
				// decimal; text is parsed by XML rules.
				result = value is double ? value : XmlConvert.ToDecimal(value.ToString());
			}
			else if (type.Equals(typeof(double)))
			{
				result = value is double ? value : XmlConvert.ToDouble(value.ToString());
			}
			else if (type.Equals(typeof(short)))
			{
				result = XmlConvert.ToInt16(value.ToString());
			}
			else if (type.Equals(typeof(int)))
			{
				result = XmlConvert.ToInt32(value.ToString());
			}
			else if (type.Equals(typeof(long)))
			{
				result = XmlConvert.ToInt64(value.ToString());
			}
			else if (type.Equals(typeof(sbyte)))
			{
				result = XmlConvert.ToSByte(value.ToString());
			}
			else if (type.Equals(typeof(float)))
			{
				result = value is double ? value : XmlConvert.ToSingle(value.ToString());
			}
			else if (type.Equals(typeof(string)))
			{
				// strings are kept as they are
			}
			else if (type.Equals(typeof(TimeSpan)))
			{
				result = XmlConvert.ToTimeSpan(value.ToString());
			}
			else if (type.Equals(typeof(ushort)))
			{
				result = XmlConvert.ToUInt16(value.ToString());
			}
			else if (type.Equals(typeof(uint)))
			{
				result = XmlConvert.ToUInt32(value.ToString());
			}
			else if (type.Equals(typeof(ulong)))
			{
				result = XmlConvert.ToUInt64(value.ToString());
			}
			else if (type.IsSubclassOf(typeof(Enum)))
			{
				// Enum.Parse accepts a member name or its numeric text; this branch is reachable
				// only through the attribute extensions, since CheckSupport excludes enums.
				result = Enum.Parse(type, value.ToString());
			}

			// Every branch ends in ChangeType to T with invariant culture, which also converts a
			// passed-through double to decimal or float.
			return (T)System.Convert.ChangeType(result, typeof(T), CultureInfo.InvariantCulture);
		}
    }
}

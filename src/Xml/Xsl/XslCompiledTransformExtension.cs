/*
 * Runs a compiled XSLT over LINQ to XML trees: an element is wrapped in a new document, and the
 * root of the output document is returned.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace Ixriren.Framework.Xml.Xsl
{
	public static class XslCompiledTransformExtension
	{
		public static XElement Transform(this XslCompiledTransform that, XElement input)
		{
			return that.Transform(new XDocument(input)).Root;
		}

		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		public static XDocument Transform(this XslCompiledTransform that, XDocument input)
		{
			Check.ArgumentNotNull(that, "that");

			var result = new XDocument();
			// Disposing the writer before returning flushes the transform output into the result
			// document.
			using (var writer = result.CreateWriter())
			{
				that.Transform(input.CreateNavigator(), writer);
			}
			return result;
		}
	}
}

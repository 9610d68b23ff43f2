/*
 * Lazily walks an XPath node iterator, advancing it as the sequence is read and casting each
 * node's underlying object to T.
 */
using System.Collections.Generic;
using System.Xml.XPath;

namespace Ixriren.Framework.Xml.XPath
{
	public static class XPathNodeIteratorExtension
	{
		public static IEnumerable<T> ToEnumerable<T>(this XPathNodeIterator that) where T : class
		{
			while (that.MoveNext())
			{
				yield return (T)that.Current.UnderlyingObject;
			}
		}
	}
}

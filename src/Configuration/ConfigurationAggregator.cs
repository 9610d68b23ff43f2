/*
 * Folds a sequence of XML configuration documents into one element, with later documents
 * overriding earlier ones. GetView merges each document from the provider into a running result
 * through MergeElements, which recursively pairs children that XElementComparer ranks equal and
 * unions attributes by name. The result is then rebuilt so configSections children come first.
 */
namespace Ixriren.Framework.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;

    internal static class ConfigurationAggregator
    {
        internal static XElement GetView(IConfigurationViewProvider xmlP)
        {
            bool isFirst = true;
            XElement combined = null;
            foreach (XElement config in xmlP.View())
            {
                if (isFirst)
                {
                    // The first document is copied to form the base, and its root name is kept
                    // because MergeElements names its output after its first argument.
                    combined = new XElement(config);
                    isFirst = false;
                }
                else
                {
                    // The later document is passed second, so its attributes and text win on
                    // conflicts.
                    combined = MergeElements(combined, config);
                }
            }

            if (combined != null)
            {
                IEnumerable<XElement> configSections =
                    from configSection in combined.Elements()
                    where configSection.Name == "configSections"
                    select configSection;
                IEnumerable<XElement> otherSections =
                    from configSection in combined.Elements()
                    where configSection.Name != "configSections"
                    select configSection;
                // Only top-level children are reordered; configSections goes first because
                // System.Configuration expects that element as the first child.
                return new XElement(combined.Name, configSections, otherSections);
            }
            else
            {
                return new XElement("configuration", new XElement("configSections"));
            }
        }

        /// <summary>
        /// Children of both elements are sorted and walked like a merge-join. A child found on one
        /// side only is kept unchanged, and a pair that ranks equal is merged recursively. Output
        /// children therefore come out in sorted order, not source order.
        /// </summary>
        private static XElement MergeElements(XElement e1, XElement e2)
        {
            XElementComparer comparer = new XElementComparer();
            XAttributeEqualityComparer comparerAttributes = new XAttributeEqualityComparer();

            // Union lists e2 first and matches attributes by name only, so for a name found in
            // both elements the value from e2 is kept.
            IEnumerable<XAttribute> attributes = e2.Attributes().Union(e1.Attributes(), comparerAttributes);
            XElement[] elem1 = e1.Elements().OrderBy(x => x, comparer).ToArray();
            XElement[] elem2 = e2.Elements().OrderBy(x => x, comparer).ToArray();
            List<XNode> mergeResult = new List<XNode>();
            int i = 0;
            int j = 0;
            while (i < elem1.Length && j < elem2.Length)
            {
                XElement toAdd = null;
                int compare = comparer.Compare(elem1[i], elem2[j]);
                if (compare < 0)
                {
                    toAdd = elem1[i];
                    i++;
                }
                else if (compare > 0)
                {
                    toAdd = elem2[j];
                    j++;
                }
                else
                {
                    // Equal rank needs the same name and the same joined attribute values. An add
                    // element with key x and value 1 gives x/1/, and one with value 2 gives x/2/,
                    // so the two stay as separate siblings.
                    toAdd = MergeElements(elem1[i], elem2[j]);
                    i++;
                    j++;
                }

                mergeResult.Add(toAdd);
            }

            while (i < elem1.Length)
            {
                mergeResult.Add(elem1[i]);
                i++;
            }

            for (; j < elem2.Length; j++)
            {
                mergeResult.Add(elem2[j]);
            }

            string value = null;
            // Text is carried only when the result has no child elements; when both sides have
            // non-empty text, the text from e2 replaces the text from e1.
            if (mergeResult.Count == 0)
            {
                if (!string.IsNullOrEmpty(e1.Value))
                {
                    value = e1.Value;
                }

                if (!string.IsNullOrEmpty(e2.Value))
                {
                    value = e2.Value;
                }
            }

            if (value == null)
            {
                return new XElement(e1.Name, attributes, mergeResult);
            }
            return new XElement(e1.Name, attributes, mergeResult, value);
        }

        /// <summary>
        /// Treats elements as equal when XNode.DeepEquals holds; the hash comes from the element's
        /// serialized text, and null hashes to 0.
        /// </summary>
        internal class XElementEqualityComparer : EqualityComparer<XElement>
        {
            public override bool Equals(XElement elem1, XElement elem2)
            {
                if (XNode.DeepEquals(elem1, elem2))
                {
                    return true;
                }

                return false;
            }

            public override int GetHashCode(XElement elem)
            {
                if (elem == null)
                {
                    return 0;
                }

                return elem.ToString(SaveOptions.None).GetHashCode();
            }
        }

        private class XElementComparer : IComparer<XElement>
        {
            public int Compare(XElement x, XElement y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }

                if (x != null && y != null)
                {
                    // Ordering is ordinal: by namespace, then by local name, then by joined
                    // attribute values. Attribute names are ignored in the last step.
                    int compare = string.Compare(x.Name.Namespace.NamespaceName, y.Name.Namespace.NamespaceName, StringComparison.Ordinal);
                    if (compare == 0)
                    {
                        compare = string.Compare(x.Name.LocalName, y.Name.LocalName, StringComparison.Ordinal);
                    }

                    if (compare == 0)
                    {
                        compare = string.Compare(JoinAttributeValues(x.Attributes()), JoinAttributeValues(y.Attributes()), StringComparison.Ordinal);
                    }

                    return compare;
                }

                if (x == null)
                {
                    return -1;
                }

                return 1;
            }

            /// <summary>
            /// Appends each value with a trailing slash in document order, so values a and 1 give
            /// a/1/, and no attributes gives an empty string.
            /// </summary>
            private static string JoinAttributeValues(IEnumerable<XAttribute> attribute)
            {
                StringBuilder sb = new StringBuilder();

                foreach (XAttribute att in attribute)
                {
                    sb.AppendFormat("{0}/", att.Value);
                }

                return sb.ToString();
            }
        }

        private class XAttributeEqualityComparer : IEqualityComparer<XAttribute>
        {
            public bool Equals(XAttribute x, XAttribute y)
            {
                if (x == null && y == null)
                {
                    return true;
                }

                // Only names are compared, so two attributes with the same name but different
                // values count as duplicates.
                return x != null && y != null && x.Name == y.Name;
            }

            public int GetHashCode(XAttribute x)
            {
                if (x != null)
                {
                    return x.Name.GetHashCode();
                }

                return 0;
            }
        }
    }
}

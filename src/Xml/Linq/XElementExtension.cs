/*
 * Reads a named attribute of an element, as text or converted to a type, by handing the attribute
 * to the attribute extensions.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;

namespace Ixriren.Framework.Xml.Linq
{
    public static class XElementExtension
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static string GetAttributeValue(this XElement that, XName name)
        {
            Check.ArgumentNotNull(that, "that");
            Check.ArgumentNotNull(name, "name");

            // Attribute returns null when the element lacks that attribute, which the
            // null-tolerant GetValue turns into null or the default.
            return that.Attribute(name).GetValue();
        }

        public static T GetAttributeValue<T>(this XElement that, XName name)
        {
            return that.GetAttributeValue<T>(name, /* defaultValue= */default(T));
        }

        public static T GetAttributeValue<T>(this XElement that, XName name, T defaultValue)
        {
			Check.ArgumentNotNull(that, "that");
			Check.ArgumentNotNull(name, "name");
			
            return that.Attribute(name).GetValue(defaultValue);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Ixriren.Framework.Linq;

namespace Ixriren.Framework.Reflection
{
    public static class TypeExtension
    {
        /// <summary>
        /// The attributes of type T, inherited ones included.
        /// </summary>
        public static IEnumerable<T> Attributes<T>(this ICustomAttributeProvider provider) where T : Attribute
        {
            return provider.Attributes<T>(true);
        }

        public static IEnumerable<T> Attributes<T>(this ICustomAttributeProvider provider, bool inherit) where T : Attribute
        {
            Check.ArgumentNotNull(provider, "provider");

            // OfType filters and casts in one step, yielding only attributes assignable to T.
            return provider.
                // extract attributes
                GetCustomAttributes(typeof(T), inherit).
                // cast to keep them safe equals
                OfType<T>();
        }
    }
}

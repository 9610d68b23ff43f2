/*
 * Keeps a thread-safe count per enum key in a concurrent dictionary. Increment adds one, Reset
 * removes the key, and GetValue reads 0 for any key that is absent. The class also enumerates its
 * key and count pairs, and ToString prints them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace Ixriren.Framework.Diagnostics
{
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Ce n'est pas la fonctionnalité principale du type")]
    public class Counters<TEnum> : IEnumerable<KeyValuePair<TEnum, uint>> where TEnum : struct, IConvertible
    {
        private ConcurrentDictionary<TEnum, uint> Values;

        public Counters()
        {
            Values = new ConcurrentDictionary<TEnum, uint>();
        }

        public void Reset(TEnum key)
        {
            uint result;
            // Removing the key, rather than setting it to 0, means a reset key no longer appears
            // when the counters are enumerated.
            Values.TryRemove(key, out result);
        }

        public uint Increment(TEnum key)
        {
            // A new key starts at 1, and an existing key goes up by one, e.g. 3 becomes 4. Under
            // contention the update delegate may run more than once, but the dictionary stores
            // only one result.
            return Values.AddOrUpdate(key, 1, (v, i) => i += 1);
        }

        public uint GetValue(TEnum key)
        {
            uint result = 0;
            if (Values.TryGetValue(key, out result))
            {
                return result;
            }

            return 0;
        }

        public IEnumerator<KeyValuePair<TEnum, uint>> GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            // Example: A=2 and B=1 print as "Counters<Name> : A=2, B=1", in the dictionary's
            // enumeration order, which is not sorted.
            return "Counters<" + typeof(TEnum).Name + "> : " + string.Join(", ", this.Select(e => string.Format(CultureInfo.InvariantCulture, "{0}={1}", e.Key, e.Value)));
        }
    }
}

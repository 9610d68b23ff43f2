using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixriren.Framework.Common.Web
{
    /// <summary>
    /// Parses the query string of a URL into a case-sensitive dictionary in which a later duplicate
    /// key overwrites an earlier one.
    /// </summary>
    public class Query
    {
        public Query(Uri url)
        {
            Check.ArgumentNotNull(url, "url");
            
            // Empty items, as in "a=1&&b=2" or a trailing "&", are dropped before the split below.
            foreach (var variable in url.Query.TrimStart(new[] {'?'}).Split(new[] {'&'}).Where((p) => !string.IsNullOrEmpty(p)))
            {
                var parts = variable.Split(new[] {'='}, 2);
                // A pair with no "=" gets an empty value. Values keep their URL
                // encoding and are not decoded.
                variables[parts[0]] = parts.Length > 1 ? parts[1] : string.Empty; 
            }
        }

        private Dictionary<string, string> variables = new Dictionary<string, string>();

        public int VariablesCount
        {
            get { return variables.Count; }
        }

        public string this[string key]
        {
            get
            {
                // Throws KeyNotFoundException for an absent key; call ContainsKey first.
                return variables[key];
            }
        }

        public bool ContainsKey(string key)
        {
            return variables.ContainsKey(key);
        }
    }
}

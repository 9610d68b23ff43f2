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
            
            // SkipWhile drops only leading empty items; an empty item in the middle, as in
            // "a=1&&b=2", still reaches the split below.
            foreach (var variable in url.Query.TrimStart(new[] {'?'}).Split(new[] {'&'}).SkipWhile((p) => string.IsNullOrEmpty(p)))
            {
                var parts = variable.Split(new[] {'='});
                // A pair with no "=" throws IndexOutOfRangeException. Values keep their URL
                // encoding and are not decoded.
                variables[parts[0]] = parts[1]; 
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

using System.Collections.Generic;

namespace Ixriren.Framework.Linq
{
    /// <summary>
    /// A page of items; PageNumber 0 is the first page.
    /// </summary>
    public interface IPage<T> : IList<T>
    {
        int PageNumber { get; }
    }
}

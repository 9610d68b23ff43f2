using System.Collections.Generic;
using System.Xml.Linq;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Gives the configuration documents to aggregate, in order.
    /// </summary>
    internal interface IConfigurationViewProvider
    {
        IEnumerable<XElement> View();
    }
}

/*
 * Base class that applies exception and logging service behaviors to derived WCF services.
 */
using Ixriren.Framework.ServiceModel.Description;

namespace Ixriren.Framework.ServiceModel
{
    [ExceptionServiceBehavior]
    [LogServiceBehavior]
    public class CbpWcfService { }
}

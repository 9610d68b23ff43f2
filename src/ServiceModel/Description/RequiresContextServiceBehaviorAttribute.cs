using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Ixriren.Framework.ServiceModel.Dispatcher;

namespace Ixriren.Framework.ServiceModel.Description
{
    /// <summary>
    /// Ensures the service is set up to accept a context message of the type specified
    /// in <see cref="ContextType"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequiresContextServiceBehaviorAttribute
        : Attribute, IServiceBehavior
    {
        /// <summary>
        /// The type of the context that is required
        /// </summary>
        public Type ContextType { get; private set; }

        /// <summary>
        /// Constructs the behaviour.
        /// </summary>
        /// <param name="contextType">The type of the context that is required.</param>
        public RequiresContextServiceBehaviorAttribute(Type contextType)
        {
            // AllowMultiple lets a service require several context types, one attribute each.
            ContextType = contextType;
        }

        /// <summary>
        /// See <see cref="IServiceBehavior.AddBindingParameters"/>.
        /// </summary>
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
            // do nothing here
        }
        /// <summary>
        /// See <see cref="IServiceBehavior.ApplyDispatchBehavior"/>.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            Check.CheckIsNotNull(serviceHostBase, () => Check.ThrowNull("serviceHostBase"));
            // Endpoints of IMetadataExchange in the mex namespace are skipped, so metadata can be
            // fetched without a context. An endpoint is skipped only when both its name and its
            // namespace match.
            foreach (var endpointDispatcher in serviceHostBase.ChannelDispatchers.Cast<ChannelDispatcher>().SelectMany(cd => cd.Endpoints.Where(e => e.ContractName != "IMetadataExchange" || e.ContractNamespace != "http://schemas.microsoft.com/2006/04/mex")))
            {
                // Each endpoint gets at most one inspector per context type. Repeating a type adds
                // nothing, while distinct types each get their own inspector.
                if (!endpointDispatcher.DispatchRuntime.MessageInspectors.OfType<RequiresContextDispatchMessageInspector>().Any(rcdmi => rcdmi.ContextType == ContextType))
                    endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new RequiresContextDispatchMessageInspector(ContextType));
            }
        }
        /// <summary>
        /// See <see cref="IServiceBehavior.Validate"/>.
        /// </summary>
        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // do nothing here
        }
    }
}

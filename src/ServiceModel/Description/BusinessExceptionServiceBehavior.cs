using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Ixriren.Framework.ServiceModel.Dispatcher;

namespace Ixriren.Framework.ServiceModel.Description
{
	/// <summary>
	/// This service behavior produces an exception details elements that can
	/// be caught by client applications which will in turn throw a <see cref="System.ServiceModel.FaultException{T}"/>
	/// </summary>
	[ObsoleteSince(2014, 4, 3, "Produces faults with some known problems. User ExceptionServiceBehavior if possible.")]
	public class BusinessExceptionServiceBehavior
		: IServiceBehavior
	{
		/// <summary>
		/// See <see cref="IServiceBehavior.AddBindingParameters"/>.
		/// </summary>
		public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
		{
			// Do nothing here
		}
		/// <summary>
		/// See <see cref="IServiceBehavior.ApplyDispatchBehavior"/>.
		/// </summary>
		public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
		{
			Check.ArgumentNotNull(serviceDescription, "serviceDescription");
			Check.ArgumentNotNull(serviceHostBase, "serviceHostBase");
			// Every operation of every endpoint is given a BusinessFaultDetail fault contract, so
			// a fault carrying that detail type can be serialized and appears in the contract.
			foreach (var description in serviceDescription.Endpoints.SelectMany(item => item.Contract.Operations))
			{
				// The check by detail type skips contracts that already declare the fault. It also
				// skips a contract shared by two endpoints, whose operations appear here twice.
				if (!description.Faults.OfType<FaultDescription>().Any(ft => ft.DetailType == typeof(BusinessFaultDetail)))
				{
					description.Faults.Add(new FaultDescription(description.Name)
					{
						Name = typeof(BusinessFaultDetail).Name,
						Namespace = string.Empty,
						DetailType = typeof(BusinessFaultDetail)
					});
				}
			}

            foreach (ChannelDispatcher cd in serviceHostBase.ChannelDispatchers)
			{
                // Each channel dispatcher gets its own handler, built with the dispatcher it
                // serves.
                cd.ErrorHandlers.Add(new BusinessExceptionErrorHandler(cd));
			}
		}
		/// <summary>
		/// See <see cref="IServiceBehavior.Validate"/>.
		/// </summary>
		public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
		{
			// Do nothing here
		}
	}
}

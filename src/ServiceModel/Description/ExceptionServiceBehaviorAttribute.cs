/*
 * Attribute that makes every operation on every endpoint declare LoggedExceptionDetail and
 * CbpExceptionDetail faults, then installs an ExceptionErrorHandler on each channel dispatcher.
 * Declaring the faults lets the runtime serialize these detail types in fault messages for
 * operations that did not list them.
 */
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
	/// This service behavior produces an exception details elements that can
	/// be caught by client applications which will in turn throw a <see cref="System.ServiceModel.FaultException{T}"/>
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class ExceptionServiceBehaviorAttribute
		: Attribute, IServiceBehavior
	{
		/// <summary>
		/// See <see cref="IServiceBehavior.AddBindingParameters"/>.
		/// </summary>
		public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) {}
		/// <summary>
		/// See <see cref="IServiceBehavior.ApplyDispatchBehavior"/>.
		/// </summary>
		public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
		{
		    Check.CheckIsNotNull(serviceDescription, () => Check.ThrowNull("serviceDescription"));
		    Check.CheckIsNotNull(serviceHostBase, () => Check.ThrowNull("serviceHostBase"));
            foreach (var description in serviceDescription.Endpoints.SelectMany(item => item.Contract.Operations))
			{
				// The check is by detail type, so an operation that already declares the fault is
				// skipped and applying the behavior again adds no duplicates.
				if (!description.Faults.OfType<FaultDescription>().Any(ft => ft.DetailType == typeof(LoggedExceptionDetail)))
				{
					// The fault action is built from the first message's action, so every
					// operation must have at least one message. For example, "urn:Svc/Op" gives
					// "urn:Svc/OpLoggedExceptionDetailFault".
					description.Faults.Add(new FaultDescription(description.Messages[0].Action + typeof(LoggedExceptionDetail).Name + "Fault")
					{
						Name = typeof(LoggedExceptionDetail).Name,
						Namespace = Constants.FaultNamespace,
						DetailType = typeof(LoggedExceptionDetail)
					});
                }

                if (!description.Faults.OfType<FaultDescription>().Any(ft => ft.DetailType == typeof(CbpExceptionDetail)))
                {
                    description.Faults.Add(new FaultDescription(description.Messages[0].Action + typeof(CbpExceptionDetail).Name + "Fault")
                    {
                        Name = typeof(CbpExceptionDetail).Name,
                        Namespace = Constants.FaultNamespace,
                        DetailType = typeof(CbpExceptionDetail)
                    });
                }
			}

            // Unlike the fault declarations, handlers are added without checking for existing
            // ones.
            foreach (ChannelDispatcher cd in serviceHostBase.ChannelDispatchers)
			{
                cd.ErrorHandlers.Add(new ExceptionErrorHandler(cd));
			}
		}
		/// <summary>
		/// See <see cref="IServiceBehavior.Validate"/>.
		/// </summary>
		public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) {}
	}
}

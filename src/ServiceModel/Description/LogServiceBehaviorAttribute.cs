/*
 * Service behavior that gives each operation of each endpoint's contract a
 * LogOperationBehaviorAttribute, which wraps that operation's invoker for logging, so the whole
 * service is covered by one attribute.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace Ixriren.Framework.ServiceModel.Description
{
	/// <summary>
	/// Applies a <see cref="LogOperationBehaviorAttribute"/> to contract's operations
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class LogServiceBehaviorAttribute
		: Attribute, IServiceBehavior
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
            // With a null description, nothing is applied and no error is raised.
            if (serviceDescription != null)
            {
                foreach (var operationDescription in serviceDescription.Endpoints.SelectMany(se => se.Contract.Operations))
                {
                    // The check is by type, so an operation that already has the attribute, or is
                    // reached again through another endpoint sharing its contract, is not given a
                    // second one.
                    if (!operationDescription.Behaviors.OfType<LogOperationBehaviorAttribute>().Any())
                        operationDescription.Behaviors.Add(new LogOperationBehaviorAttribute());
                }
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

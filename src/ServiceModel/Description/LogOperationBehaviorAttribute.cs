using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Ixriren.Framework.ServiceModel.Dispatcher;

namespace Ixriren.Framework.ServiceModel.Description
{
	/// <summary>
	/// Supports logging of inbound and outbound messages, exceptions and operation execution.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class LogOperationBehaviorAttribute
		: Attribute, IOperationBehavior
	{
		/// <summary>
		/// See <see cref="IOperationBehavior.AddBindingParameters"/>.
		/// </summary>
		public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
		{
			// Do nothing here
		}
		/// <summary>
		/// See <see cref="IOperationBehavior.ApplyClientBehavior"/>.
		/// </summary>
		public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
		{
			// Do nothing here
		}
		/// <summary>
		/// See <see cref="IOperationBehavior.ApplyDispatchBehavior"/>.
		/// </summary>
		public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
		{
			// The existing invoker is wrapped once. The type check keeps repeated application from
			// nesting a second logging layer. A null operation or invoker leaves dispatch
			// unchanged.
			if (dispatchOperation != null && dispatchOperation.Invoker != null && !(dispatchOperation.Invoker is LogOperationInvoker))
				dispatchOperation.Invoker = new LogOperationInvoker(dispatchOperation.Invoker);
		}
		/// <summary>
		/// See <see cref="IOperationBehavior.Validate"/>.
		/// </summary>
		public void Validate(OperationDescription operationDescription)
		{
			// Do nothing here
		}
	}
}

using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using Ixriren.Framework.ServiceModel.Description;

namespace Ixriren.Framework.ServiceModel.Configuration
{
	/// <summary>
	/// Ajoute le comportement de benchmarks aux opérations sélectionnées pour le service.
	/// </summary>
	public class OperationBenchmarkElement : BehaviorExtensionElement
	{

		/// <summary>
		/// Gets the type of behavior.
		/// </summary>
		/// <value>The type of behavior.</value>
		public override Type BehaviorType
		{
			get
			{
				return typeof(OperationBenchmarkServiceBehavior);
			}
		}

		/// <summary>
		/// Creates the behavior.
		/// </summary>
		/// <returns></returns>
		protected override object CreateBehavior()
		{
			// A new behavior instance is returned on every call, so services using this element
			// share no behavior state.
			return new OperationBenchmarkServiceBehavior();
		}

	}
}

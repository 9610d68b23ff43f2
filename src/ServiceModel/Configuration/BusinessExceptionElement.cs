using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using Ixriren.Framework.ServiceModel.Description;

namespace Ixriren.Framework.ServiceModel.Configuration
{
	/// <summary>
	/// Behavior permettant d'avoir la gestion des erreurs métier en WCF.
	/// </summary>
	public class BusinessExceptionElement : BehaviorExtensionElement
	{
		/// <summary>
		/// Gets the type of behavior.
		/// </summary>
		/// <value>The type of behavior.</value>
		public override Type BehaviorType
		{
			get
			{
				// Must name the same type that CreateBehavior builds, so the configuration system
				// checks the element against the object it really gets.
				return typeof(BusinessExceptionServiceBehavior);
			}
		}

		/// <summary>
		/// Creates the behavior.
		/// </summary>
		/// <returns></returns>
		protected override object CreateBehavior()
		{
			return new BusinessExceptionServiceBehavior();
		}
	}
}

using Ixriren.Framework.Services.Configuration;

namespace Ixriren.Framework.Services.Extensibility
{
	/// <summary>
	/// Extensibility service factory.
	/// </summary>
	[ServiceFactory(typeof(IExtensibilityService))]
	public class ExtensibilityServiceFactory : BaseServiceFactory<IExtensibilityService>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExtensibilityServiceFactory" /> class.
		/// </summary>
		public ExtensibilityServiceFactory()
			: base(typeof(ExtensibilityService))
		{
		}
	}
}

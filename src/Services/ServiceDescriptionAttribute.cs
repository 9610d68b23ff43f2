using System;

namespace Ixriren.Framework.Services
{
	/// <summary>
	/// Describes a service attribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ServiceDescriptionAttribute : Attribute
	{
		private string _description;
		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceDescriptionAttribute"/> class.
		/// </summary>
		/// <param name="description">The description to apply to the service.</param>
		public ServiceDescriptionAttribute(string description)
		{
			// Null and empty descriptions are stored as given, with no check.
			_description = description;
		}

		/// <summary>
		/// Gets the description of a service.
		/// </summary>
		public string Description
		{
			get { return _description; }
		}
	}
}

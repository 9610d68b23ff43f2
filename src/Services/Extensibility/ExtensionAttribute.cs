using System;

namespace Ixriren.Framework.Services.Extensibility
{
	/// <summary>
	/// Specify this attribute to mark the class as being an extension point for plugins.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class ExtensionAttribute : Attribute
	{
	}
}

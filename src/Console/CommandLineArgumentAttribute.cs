/*
 * Base attribute that marks a single property as a named command-line argument with help text;
 * Required is false unless it is set.
 */
using System;

namespace Ixriren.Framework.Console
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public abstract class CommandLineArgumentAttribute : Attribute
	{
		public string Name { get; set; }

		public string Help { get; set; }

		public bool Required { get; set; }

		protected CommandLineArgumentAttribute(string name)
		{
			Name = name;
		}
	}
}

/*
 * Marks a positional parameter. Unlike an option it starts as required, and Index orders it in the
 * usage line.
 */
using System;

namespace Ixriren.Framework.Console
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class CommandLineParameterAttribute : CommandLineArgumentAttribute
	{
		public CommandLineParameterAttribute(string name)
			: base(name)
		{
			Required = true;
		}

		public int Index { get; set; }
	}
}

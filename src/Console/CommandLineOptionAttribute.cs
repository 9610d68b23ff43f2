using System;

namespace Ixriren.Framework.Console
{
	/// <summary>
	/// Marks a property as a named option of the command line (/name:value).
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class CommandLineOptionAttribute : CommandLineArgumentAttribute
	{
		public CommandLineOptionAttribute(string name)
			: base(name)
		{
		}

		/// <summary>
		/// Example of a value, shown by the usage text.
		/// </summary>
		public string Sample { get; set; }

		/// <summary>
		/// Other names the option is known by.
		/// </summary>
		public string[] Aliases { get; set; }
	}
}

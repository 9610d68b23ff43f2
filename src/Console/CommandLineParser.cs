/*
 * Sorts each argument into an option or a parameter, calling StartCommandLine before the loop and
 * StopCommandLine after it.
 */
using System.Text.RegularExpressions;

namespace Ixriren.Framework.Console
{
	internal class CommandLineParser
	{
		private static Regex Option { get; set; }

		static CommandLineParser()
		{
			// An option starts with "/", "-" or "--", followed by a word name and an optional ":"
			// or "=" with a value. The value may be wrapped in matching single or double quotes,
			// which are stripped, so /out:"a b" gives name out and value a b.
			Option = new Regex(@"^(/|-{1,2})(?<name>\w*)((:|=)(?<quote>('|"")?)(?<value>.*?)\k<quote>)?$", RegexOptions.ExplicitCapture);
		}

		public static void Parse(ICommandLine commandLine, string[] args)
		{
			commandLine.StartCommandLine();

			foreach (var arg in args)
			{
				if (Option.IsMatch(arg))
				{
					var match = Option.Match(arg);

					// "/out:" still matches the value group, so it adds the option with an empty
					// value. "-v" has no value group and adds a bare option. "file.txt" is not an
					// option and becomes a parameter.
					if (match.Groups["value"].Success)
					{
						commandLine.AddOption(match.Groups["name"].Value, match.Groups["value"].Value);
					}
					else
					{
						commandLine.AddOption(match.Groups["name"].Value);
					}
				}
				else
				{
					commandLine.AddParameter(arg);
				}
			}

			commandLine.StopCommandLine();
		}
	}
}

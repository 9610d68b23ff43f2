/*
 * Console helper that writes messages with an indent, an optional timestamp and a colour for each
 * severity, and that runs a console program from its arguments. A single static indentation level,
 * changed by Indent and Unindent, prefixes most output two spaces per level. Run prints a framed
 * version banner and decides whether only the usage is needed. Otherwise it parses the arguments
 * into the command-line object, calls the optional check and then execute, and turns exceptions
 * into printed errors and a return code. The usage text is built by reflection over the argument
 * attributes on the command-line type, and Frame draws boxed text sized to the console width.
 */
using Ixriren.Framework.Linq;
using Ixriren.Framework.Reflection;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Ixriren.Framework.Console
{
	public static class CbpConsole
	{
		/// <summary>
		/// When true, WriteError, WriteWarning, WriteInfo and Write prefix each line with the
		/// current local time in the current culture; WriteLine and Frame never do.
		/// </summary>
		public static bool WriteDateTime { get; set; }

		private static int indentation;
		/// <summary>
		/// Two spaces per level, so an indentation of 3 gives six spaces.
		/// </summary>
		private static string Offset { get { return string.Concat(Enumerable.Repeat("  ", indentation)); } }

		/// <summary>
		/// Returns the level as it was before the increment: from 0 it returns 0 and leaves the
		/// level at 1.
		/// </summary>
		public static int Indent()
		{
			return indentation++;
		}

		/// <summary>
		/// Returns the previous level and decrements it, but never goes below zero: at 0 it returns
		/// 0 and leaves the level unchanged.
		/// </summary>
		public static int Unindent()
		{
			return indentation == 0 ? 0 : indentation--;
		}

        /// <summary>
        /// With no args the text is written as given, so braces in it are not read as placeholders;
        /// otherwise it is formatted in the current culture. WriteWarning, WriteInfo, Write and
        /// WriteLine follow the same rule.
        /// </summary>
        public static void WriteError(string format, params object[] args)
		{
			if (args == null || args.Length == 0)
				InnerWriteError(format);
			else
				InnerWriteError(string.Format(CultureInfo.CurrentCulture, format, args));
		}

		/// <summary>
		/// The built text is passed with no args, so braces inside exception messages are printed
		/// literally.
		/// </summary>
		public static void WriteError(Exception error)
		{
			WriteError(BuildException(error));
		}

		/// <summary>
		/// Walks the chain through InnerException. Each level starts on a new line with Offset plus
		/// a margin that grows by two spaces, so inner exceptions appear nested below outer ones. A
		/// CbpException contributes four lines (error id, cause, failed action, to-do), and any
		/// other exception contributes its type and message.
		/// </summary>
		private static string BuildException(Exception exception)
		{
			var message = new StringBuilder();
			var margin = string.Empty;

			for(var e = exception; e != null; e = e.InnerException)
			{
				var cbpException = e  as CbpException;
				if (cbpException != null)
				{
					message.Append(Environment.NewLine + Offset + margin);
					message.Append(string.Format(CultureInfo.CurrentCulture, CbpMessageID.ConsoleMessageCode, cbpException.CbpErrorId));
					message.Append(Environment.NewLine + Offset + margin);
					message.Append(string.Format(CultureInfo.CurrentCulture, CbpMessageID.ConsoleMessageException, cbpException.Cause));
					message.Append(Environment.NewLine + Offset + margin);
					message.Append(string.Format(CultureInfo.CurrentCulture, CbpMessageID.ConsoleMessageExceptionAction, cbpException.FailedAction));
					message.Append(Environment.NewLine + Offset + margin);
					message.Append(string.Format(CultureInfo.CurrentCulture, CbpMessageID.ConsoleMessageExceptionToDo, cbpException.ToDo));
				}
				else
				{
					message.Append(Environment.NewLine + Offset + margin);
					message.Append(string.Format(CultureInfo.CurrentCulture, CbpMessageID.ConsoleMessageCode, e.GetType()));
					message.Append(Environment.NewLine + Offset + margin);
					message.Append(string.Format(CultureInfo.CurrentCulture, CbpMessageID.ConsoleMessageException, e.Message));
				}

				// The margin is empty only on the first pass, so the stack header appears once,
				// after the outermost exception, and only if it has an inner one.
				if (e.InnerException != null && string.IsNullOrEmpty(margin))
				{
					message.Append(Environment.NewLine + Offset + margin);
					message.Append(CbpMessageID.ConsoleMessageExceptionStack);
				}

				margin += "  ";
			}
			return message.ToString();
		}

		public static void WriteWarning(string format, params object[] args)
		{
			if (args == null || args.Length == 0)
				InnerWriteWarning(format);
			else
				InnerWriteWarning(string.Format(CultureInfo.CurrentCulture, format, args));
		}

		public static void WriteInfo(string format, params object[] args)
		{
			if (args == null || args.Length == 0)
				InnerWriteInfo(format);
			else
				InnerWriteInfo(string.Format(CultureInfo.CurrentCulture, format, args));
		}

		public static void Write(string format, params object[] args)
		{
			if (args == null || args.Length == 0)
				InnerWrite(format);
			else
				InnerWrite(string.Format(CultureInfo.CurrentCulture, format, args));
		}

		/// <summary>
		/// Writes an empty line without Offset.
		/// </summary>
		public static void WriteLine()
		{
			System.Console.Out.WriteLine();
		}

		public static void WriteLine(string format, params object[] args)
		{
			if (args == null || args.Length == 0)
				InnerWriteLine(format);
			else
				InnerWriteLine(string.Format(CultureInfo.CurrentCulture, format, args));
		}

		/// <summary>
		/// The colours stay set until ResetColor is called.
		/// </summary>
		public static void SetColor(ConsoleColor foregroundColor, ConsoleColor backgroundColor)
		{
			System.Console.ForegroundColor = foregroundColor;
			System.Console.BackgroundColor = backgroundColor;
		}

		public static void ResetColor()
		{
			System.Console.ResetColor();
		}

		public static string ReadLine()
		{
			return System.Console.ReadLine();
		}

		/// <summary>
		/// Intercepting means the pressed key is not echoed to the console.
		/// </summary>
		public static ConsoleKeyInfo ReadKey()
		{
			return ReadKey(true);
		}

		public static ConsoleKeyInfo ReadKey(bool intercept)
		{
			return System.Console.ReadKey(intercept);
		}

		/// <summary>
		/// Console.ResetColor afterwards restores the console defaults rather than the earlier
		/// colours, so a colour chosen with SetColor does not survive an error line.
		/// </summary>
		private static void InnerWriteError(string message)
		{
			System.Console.ForegroundColor = ConsoleColor.Red;
			if (WriteDateTime)
				System.Console.Error.WriteLine(DateTime.Now.ToString(CultureInfo.CurrentCulture) + " " + Offset + message);
			else
				System.Console.Error.WriteLine(Offset + message);
			System.Console.ResetColor();
		}

		/// <summary>
		/// Yellow text on standard output; errors go to standard error instead.
		/// </summary>
		private static void InnerWriteWarning(string message)
		{
			System.Console.ForegroundColor = ConsoleColor.Yellow;
			if (WriteDateTime)
				System.Console.Out.WriteLine(DateTime.Now.ToString(CultureInfo.CurrentCulture) + " " + Offset + message);
			else
				System.Console.Out.WriteLine(Offset + message);
			System.Console.ResetColor();
		}

		private static void InnerWriteInfo(string message)
		{
			System.Console.ForegroundColor = ConsoleColor.DarkGray;
			if (WriteDateTime)
				System.Console.Out.WriteLine(DateTime.Now.ToString(CultureInfo.CurrentCulture) + " " + Offset + message);
			else
				System.Console.Out.WriteLine(Offset + message);
			System.Console.ResetColor();
		}

		/// <summary>
		/// Unlike the other writers, this one adds no Offset and does not change the colour.
		/// </summary>
		private static void InnerWrite(string message)
		{
			if (WriteDateTime)
				System.Console.Out.WriteLine(DateTime.Now.ToString(CultureInfo.CurrentCulture) + " " + message);
			else
				System.Console.Out.WriteLine(message);
		}

		private static void InnerWriteLine(string message)
		{
			System.Console.Out.WriteLine(Offset + message);
		}

		public static int RunSafe<TCommandLine>(TCommandLine commandLine, string[] args, Func<TCommandLine, int> execute)
			where TCommandLine : class
		{
			return RunSafe(commandLine, args, null, execute);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Le CodeAnalysis ne prend pas en compte les extensions CbpCheck.")]
		public static int RunSafe<TCommandLine>(TCommandLine commandLine, string[] args, Action<TCommandLine> check, Func<TCommandLine, int> execute)
			 where TCommandLine : class
		{
			// The handler maps a CommandLineException to the Usage code and every other exception
			// to the Exception code.
			return ExceptionHelper.TryCatch(() => Run(commandLine, args, check, execute), exception => exception is CommandLineException ? CbpConsoleErrorCode.Usage : CbpConsoleErrorCode.Exception);
		}

		public static int Run<TCommandLine>(TCommandLine commandLine, string[] args, Func<TCommandLine, int> execute)
			where TCommandLine : class
		{
			return Run(commandLine, args, null, execute);
		}

		public static int Run<TCommandLine>(TCommandLine commandLine, string[] args, Action<TCommandLine> check, Func<TCommandLine, int> execute)
			where TCommandLine : class
		{
			Check.Argument.IsNotNull(args, "args");
			Check.Argument.IsNotNull(execute, "execute");

            // Starts as Usage, so the path that only prints the usage and returns early yields
            // Usage.
            int returnCode = CbpConsoleErrorCode.Usage;

			ExceptionHelper.TryHandle(() =>
				{
					PrintVersion();

					// Leading '/' and '-' are stripped and any leading "?" or "help" entries are
					// skipped. A count of zero means the args were empty or only asked for help.
					// For example, ["/?"] prints the usage. [] prints it only when the type has a
					// required property; otherwise the program runs with default values.
					// ["-help","x"] counts 1, so it parses and runs.
					if (args.Select(s => s.TrimStart('/', '-')).SkipWhile(s => s == "?" || s == "help").Count() == 0 && (GetRequiredProperties<TCommandLine>().Count() > 0 || args.Length != 0))
					{
						PrintUsage<TCommandLine>();
						return;
					}

					// The args reach the parser through the ICommandLine that
					// CommandLineFactory.Create builds for commandLine. check and execute then
					// receive that same commandLine object.
					CommandLineParser.Parse(CommandLineFactory.Create(commandLine), args);

					// check runs after parsing and before execute, so anything it throws takes the
					// handler path below.
					if (check != null)
						check(commandLine);

					returnCode = execute(commandLine);
				},
				ex =>
				{
					// A command-line error shows the error, a blank line and the usage. Any other
					// exception shows only the error.
					var commandLineException = ex as CommandLineException;

					if (commandLineException != null)
					{
						WriteError(commandLineException);
						WriteLine();
						PrintUsage<TCommandLine>();

                        returnCode = CbpConsoleErrorCode.Usage;
					}
					else
					{
						WriteError(ex);
                        returnCode = CbpConsoleErrorCode.Exception;
					}

					// Returning true marks the exception as handled, so Run returns the code set
					// here instead of throwing.
					return true;
				});

            return returnCode;
		}

		/// <summary>
		/// Public properties of T that carry a CommandLineArgumentAttribute with Required set.
		/// </summary>
		private static IEnumerable<PropertyInfo> GetRequiredProperties<T>()
		{
			return from x in typeof(T).GetProperties()
				   where (from y in x.Attributes<CommandLineArgumentAttribute>() where y.Required select y).Any()
				   select x;
		}

		/// <summary>
		/// The help text for each entry goes on its own line, indented by maxColumn spaces.
		/// </summary>
		private static void PrintUsage<TCommandLine>()
		{
			var maxColumn = 20;
			var separator = string.Concat(Enumerable.Repeat(" ", maxColumn));

			var assembly = Assembly.GetEntryAssembly();

			// This query is lazy, so the reflection is repeated for JoinOptions, Count and the
			// foreach.
			var options = from p in typeof(TCommandLine).GetProperties()
						  let a = p.Attributes<CommandLineOptionAttribute>().FirstOrDefault()
						  where a != null
						  select a;

			var parameters = (from p in typeof(TCommandLine).GetProperties()
							  let a = p.Attributes<CommandLineParameterAttribute>().FirstOrDefault()
							  where a != null
							  select a)
				.OrderBy(p => p.Index);

			// The format order {0}{2}{1} puts the parameters before the options, for example
			// "Usage : tool.exe file [/verbose]". Without an entry assembly the name shows as "?".
			WriteLine("Usage : {0}{2}{1}", assembly != null ? Path.GetFileName(assembly.CodeBase) : "?", JoinOptions(options), JoinParameters(parameters));

			if (options.Count() > 0)
			{
				WriteLine();
				WriteLine("Options :");

				foreach (var option in options)
				{
					// The embedded "\n" starts the help line without Offset, so it is indented
					// only by the separator.
					WriteLine("  /{0}:<value>\n{1}{2}", option.Name, separator, option.Help);

					if (!string.IsNullOrEmpty(option.Sample))
						WriteLine("{0}Exemple : {1}", separator, option.Sample);

				// Each alias gets a '/' and they are joined with " ou ": ["o","out"] gives "/o ou
				// /out".
				if (option.Aliases != null && option.Aliases.Any())
					WriteLine("{0}Alias : {1}", separator, string.Join(" ou ", option.Aliases.Select(a => "/" + a)));
			}
		}

			if (parameters.Count() > 0)
			{
				WriteLine();
				WriteLine("Parameters :");

				foreach (var parameter in parameters)
					WriteLine("  {0}:\n{1}{2}", parameter.Name, separator, parameter.Help);
			}

			WriteLine();
		}

		private static string JoinOptions(IEnumerable<CommandLineOptionAttribute> arguments)
		{
			return arguments.Aggregate("", (accumulator, argument) => accumulator + " " + MakeOption(argument));
		}

		private static string JoinParameters(IEnumerable<CommandLineParameterAttribute> parameters)
		{
			return parameters.Aggregate("", (accumulator, argument) => accumulator + " " + MakeParameter(argument));
		}

		/// <summary>
		/// Optional entries are bracketed: a required "file" gives "file" and an optional one gives
		/// "[file]".
		/// </summary>
		private static string MakeParameter(CommandLineParameterAttribute parameter)
		{
			return (!parameter.Required ? "[" : "") + parameter.Name + (!parameter.Required ? "]" : "");
		}

		/// <summary>
		/// The slash sits inside the brackets, as in "[/verbose]".
		/// </summary>
		private static string MakeOption(CommandLineOptionAttribute option)
		{
			return (!option.Required ? "[" : "") + "/" + option.Name + (!option.Required ? "]" : "");
		}

		/// <summary>
		/// Frames the title with the version, a blank line and the description, using "?" for any
		/// value that is missing.
		/// </summary>
		private static void PrintVersion()
		{
			var assembly = Assembly.GetEntryAssembly();
			var title = default(string);
			var description = default(string);
			var version = default(Version);

			if (assembly != null)
			{
				title = assembly.Attributes<AssemblyTitleAttribute>().Select(a => a.Title).FirstOrDefault();
				description = assembly.Attributes<AssemblyDescriptionAttribute>().Select(a => a.Description).FirstOrDefault();
				version = assembly.GetName().Version;
			}

			WriteLine();
			// The current foreground is kept unless it is already dark blue, in which case gray is
			// used, so the text stays visible on the dark blue background.
			SetColor(System.Console.ForegroundColor == ConsoleColor.DarkBlue ? ConsoleColor.Gray : System.Console.ForegroundColor, ConsoleColor.DarkBlue);

			Frame(
				string.Format(CultureInfo.CurrentCulture, "{0} v{1}", title ?? "?", version != null ? version.ToString() : "?"),
				"",
				description ?? "?");

			ResetColor();

			WriteLine();
			WriteLine();
		}

		/// <summary>
		/// The inner width is the window width minus 3, minus two columns per indentation level.
		/// With 80 columns and indentation 1 that gives 75: the borders take 2+1+75+1 = 79 columns
		/// and each text row takes 2+1+1+74+1 = 79, leaving the last column free. Text is wrapped
		/// at width-2, so each row keeps at least one padding space.
		/// </summary>
		public static void Frame(params string[] lines)
		{
			var width = ConsoleWindowWidth() - 3 - indentation * 2;
			var horizonalLine = new string(Enumerable.Repeat('─', width).ToArray());

			System.Console.WriteLine(Offset + '┌' + horizonalLine + '┐');

			foreach (var line in lines.SelectMany(l => SplitIfTooLong(l, width - 2)))
			{
				var rightMargin = string.Concat(Enumerable.Repeat(' ', width - 1 - line.Length));
				System.Console.WriteLine(Offset + '│' + ' ' + line + rightMargin + '│');
			}

			System.Console.WriteLine(Offset + '└' + horizonalLine + '┘');
		}

		/// <summary>
		/// Greedy word wrap on single spaces, where each chunk keeps its trailing space. With a
		/// length of 10, "alpha beta gamma" gives "alpha ", "beta " and "gamma ". A string that
		/// fits, including an empty one, is returned unchanged.
		/// </summary>
		private static IEnumerable<string> SplitIfTooLong(string s, int length)
		{
			if (s.Length <= length)
			{
				yield return s;
				yield break;
			}

			var words = s.Split(' ');
			var current = words.First() + " ";

			foreach (var item in words.Skip(1))
			{
				var result = current + item + " ";
				if (result.Length > length)
				{
					yield return Ellipse(current, length);
					current = item + " ";
				}
				else
					current = result;
			}

			// Skips a remainder that is only whitespace.
			if (!string.IsNullOrWhiteSpace(current))
				yield return Ellipse(current, length);
		}

		/// <summary>
		/// Any s at least length long is cut to length-2 characters followed by '…', which makes
		/// length-1 characters in total. With a length of 10, the chunk "abcdefghi " (exactly 10)
		/// becomes "abcdefgh…".
		/// </summary>
		private static string Ellipse(string s, int length)
		{
			if (s.Length < length)
				return s;

			return new string(EnumerableExtension.Append(s.Substring(0, length - 2), '…').ToArray());
		}

		private static int ConsoleWindowWidth()
		{
			try
			{
				var width = System.Console.WindowWidth;
				// Mono gives 0 instead of throwing when there is no terminal.
				return width > 0 ? width : 80;
			}
			catch (IOException)
			{
				// when output is redirected, WindowWidth is unavailable. Instead we use a default size
				return 80;
			}
		}
	}
}

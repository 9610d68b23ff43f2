/*
 * Wraps a System.Diagnostics TraceSource named by a source code, together with an enabled flag, a
 * TraceLevel and an optional category filter, and writes messages through it. The constructor
 * takes these from a configuration element when one is given: it builds the switch, parses the
 * comma-separated categories and attaches listeners obtained from the log service. Without one, it
 * reads the values back from the TraceSource's own switch. The ShouldLog members answer level and
 * category queries from the same state that Log uses to drop messages, and the admin methods
 * change the level and listener set after construction.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services.Configuration;
#endregion

namespace Ixriren.Framework.Services.Log
{
	/// <summary>
	/// Encapsulate a Ixriren .NET traceable entity (or subsystem). It is primarily used to define where to put messages :
	/// <list type="ordered">
	/// <item>destination, such as file, service, etc...</item>
	/// <item>on which log levels</item>
	/// <item>on which log categories (aka features within the traceable entity. i.e Database, Table data upgrade, etc...).</item>
	/// </list>
	/// </summary>
	/// <remarks>This is essentially a specialized "Category".</remarks>
	internal abstract class LogSourceInstanceBase
	{
		private TraceSource _source;
		private bool _enabled;
		private TraceLevel _level;
		/// <summary>
		/// An empty sequence means no category filter, so every category passes ShouldLogCategory
		/// and Log.
		/// </summary>
		private IEnumerable<string> _categories;

		protected LogSourceInstanceBase(LogService logService, string code, LogSourceConfigurationElement definition)
		{
			_source = new TraceSource(code);
			_categories = Enumerable.Empty<string>();
			if (definition != null)
			{
				_enabled = definition.Enabled;
				_level = definition.Level;

				// The switch is named from definition.Name while the source itself is named by
				// code, and the TraceLevel is converted, so Warning becomes Warning|Error.
				_source.Switch = new SourceSwitch(definition.Name);
				_source.Switch.Level = ToSourceLevels(_level);

				// Example: " Database, ,Table " yields ["Database","Table"], while a null or blank
				// Categories string yields an empty array, meaning no filter.
				_categories = (definition.Categories ?? string.Empty)
					.Split(new[] { ',' })
					.Select(c => c.Trim())
					.Where(c => !string.IsNullOrEmpty(c))
					.ToArray();

				// The listener set is cleared so only configured listeners receive output, and a
				// null returned by GetOrCreateListener is skipped.
				_source.Listeners.Clear();
				foreach (LogListenerConfigurationElement listenerConfig in definition.Listeners)
				{
					TraceListener listener = logService.GetOrCreateListener(listenerConfig);
					if (listener != null)
					{
						_source.Listeners.Add(listener);
					}

				}
			}
			else
			{
				// Without a definition, the enabled state and level come from the switch the
				// TraceSource created itself, converted through ToTraceLevel.
				_enabled = _source.Switch.Level != SourceLevels.Off;
				_level = ToTraceLevel(_source.Switch.Level);
			}
		}

		#region Configurable Properties
		internal bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		/// <summary>
		/// Listeners are yielded lazily, so each enumeration sees the listener set as it is at that
		/// moment.
		/// </summary>
		internal IEnumerable<TraceListener> Listeners
		{
			get
			{
				foreach (TraceListener listener in _source.Listeners)
				{
					yield return listener;
				}
			}
		}

		internal IEnumerable<string> Categories
		{
			get { return _categories; }
		}
		#endregion

		#region ILogSource Members
		public virtual string Code
		{
			get { return _source.Name; }
		}

		public virtual bool ShouldLogError
		{
			get { return _enabled && _level >= TraceLevel.Error; }
		}

		public virtual bool ShouldLogWarning
		{
			get { return _enabled && _level >= TraceLevel.Warning; }
		}

		public virtual bool ShouldLogInformation
		{
			get { return _enabled && _level >= TraceLevel.Info; }
		}

		public virtual bool ShouldLogVerbose
		{
			get { return _enabled && _level >= TraceLevel.Verbose; }
		}

		public virtual bool ShouldLog(LogLevel level)
		{
			// A LogLevel with numeric value n passes when the configured level is at least the
			// TraceLevel numbered n + 1; for n = 0 that is Error (1), so only Off rejects it.
			return _enabled && (_level >= (TraceLevel)(level + 1));
		}

		public virtual bool ShouldLogCategory(string category)
		{
			// An empty category list accepts any category, including null.
			return _enabled && ((_categories.Count() == 0) || _categories.Contains(category));
		}
		#endregion

		#region Log
		internal void Log(LogLevel level, string category, string message, string sourceCode)
		{
			// _level is not checked here; level filtering is left to the TraceSource switch inside
			// TraceEvent.
			if (!_enabled) { return; }

			if ((_categories.Count() > 0) && !_categories.Contains(category))
			{
				return;
			}

			// Each event is written as "sourceCode | category | message" with id 0, and flushed
			// right away so listeners get it at once.
			_source.TraceEvent(ToTraceEventType(level), 0, string.Join(" | ", new[] { sourceCode, category, message }));
			_source.Flush();
		}
		#endregion

		#region Trace Source Admin
		internal void SetTraceLevel(TraceLevel value)
		{
			// Both are set so the ShouldLog answers and the switch filtering stay in step.
			_level = value;
			_source.Switch.Level = ToSourceLevels(_level);
		}

		internal void AddListener(TraceListener listener)
		{
			_source.Listeners.Add(listener);
		}

		internal void RemoveListener(TraceListener listener)
		{
			_source.Listeners.Remove(listener);
		}
		#endregion

		#region Private Static Functions
		/// <summary>
		/// Only the named enum values are matched, and any other combination of flags maps to Off.
		/// </summary>
		private static TraceLevel ToTraceLevel(SourceLevels sourceLevels)
		{
			switch (sourceLevels)
			{
				case SourceLevels.All:
				case SourceLevels.Verbose:
				case SourceLevels.ActivityTracing:
					return TraceLevel.Verbose;
				case SourceLevels.Off:
					return TraceLevel.Off;
				case SourceLevels.Information:
					return TraceLevel.Info;
				case SourceLevels.Warning:
					return TraceLevel.Warning;
				case SourceLevels.Critical:
				case SourceLevels.Error:
					return TraceLevel.Error;
				default:
					return TraceLevel.Off;
			}
		}

		/// <summary>
		/// Example: Info gives Information|Warning|Error, while Off leaves SourceLevels.Off, so the
		/// switch passes nothing.
		/// </summary>
		private static SourceLevels ToSourceLevels(TraceLevel level)
		{
			SourceLevels sourceLevels = SourceLevels.Off;
			switch (level)
			{
				case TraceLevel.Verbose:
					sourceLevels |= SourceLevels.Verbose;
					sourceLevels |= SourceLevels.Information;
					sourceLevels |= SourceLevels.Warning;
					sourceLevels |= SourceLevels.Error;
					break;
				case TraceLevel.Info:
					sourceLevels |= SourceLevels.Information;
					sourceLevels |= SourceLevels.Warning;
					sourceLevels |= SourceLevels.Error;
					break;
				case TraceLevel.Warning:
					sourceLevels |= SourceLevels.Warning;
					sourceLevels |= SourceLevels.Error;
					break;
				case TraceLevel.Error:
					sourceLevels |= SourceLevels.Error;
					break;
			}
			return sourceLevels;
		}

		/// <summary>
		/// Any LogLevel other than Error, Warning or Information is traced as Verbose.
		/// </summary>
		private static TraceEventType ToTraceEventType(LogLevel level)
		{
			switch (level)
			{
				case LogLevel.Error:
					return TraceEventType.Error;
				case LogLevel.Warning:
					return TraceEventType.Warning;
				case LogLevel.Information:
					return TraceEventType.Information;
				default:
					return TraceEventType.Verbose;
			}
		}
		#endregion
	}
}

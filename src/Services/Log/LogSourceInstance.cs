#region Using Directives
using System;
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
	internal class LogSourceInstance : LogSourceInstanceBase, ILogSource, ILogSourceAdmin
	{
		private RootLogSourceInstance _rootSource;

		internal LogSourceInstance(LogService logService, RootLogSourceInstance rootSource, string code, LogSourceConfigurationElement definition)
			: base(logService, code, definition)
		{
			// The root is required because every ShouldLog answer and every Log call also goes
			// through it.
			Check.CheckIsNotNull<RootLogSourceInstance>(rootSource, () => Check.ThrowNull("rootSource"));

			_rootSource = rootSource;
		}

		#region ILogSource Implementation
		string ILogSource.Code
		{
			get { return base.Code; }
		}

		/// <summary>
		/// The name is the same value as the code.
		/// </summary>
		string ILogSource.Name
		{
			get { return base.Code; }
		}

		bool ILogSource.ShouldLogError
		{
			// A level counts as enabled when either this source or the root enables it. The same
			// OR applies to the checks below.
			get { return base.ShouldLogError || _rootSource.ShouldLogError; }
		}

		bool ILogSource.ShouldLogWarning
		{
			get { return base.ShouldLogWarning || _rootSource.ShouldLogWarning; }
		}

		bool ILogSource.ShouldLogInformation
		{
			get { return base.ShouldLogInformation || _rootSource.ShouldLogInformation; }
		}

		bool ILogSource.ShouldLogVerbose
		{
			get { return base.ShouldLogVerbose || _rootSource.ShouldLogVerbose; }
		}

		bool ILogSource.ShouldLog(LogLevel level)
		{
			return base.ShouldLog(level) || _rootSource.ShouldLog(level);
		}

		bool ILogSource.ShouldLogCategory(string category)
		{
			return base.ShouldLogCategory(category) || _rootSource.ShouldLogCategory(category);
		}

		void ILogSource.Log(LogLevel level, string category, string message)
		{
			// The root logs first and this source logs second, and each filters on its own
			// settings. If both share a listener, one message can appear twice. This source's code
			// is passed so that root entries name the source they came from.
			_rootSource.Log(level, category, message, this.Code);
			this.Log(level, category, message, this.Code);
		}

		void ILogSource.LogFormat(LogLevel level, string category, string messageFormat, params object[] args)
		{
			((ILogSource)this).Log(level, category, String.Format(global::System.Globalization.CultureInfo.CurrentCulture, messageFormat, args));
		}
		#endregion

		#region ILogSourceAdmin Implementation
		/// <summary>
		/// Admin changes apply only to this source. The root keeps its own settings, so a disabled
		/// source can still reach the root output.
		/// </summary>
		bool ILogSourceAdmin.Enabled
		{
			get { return this.Enabled; }
			set { this.Enabled = value; }
		}

		void ILogSourceAdmin.SetTraceLevel(System.Diagnostics.TraceLevel value)
		{
			this.SetTraceLevel(value);
		}

		void ILogSourceAdmin.AddListener(System.Diagnostics.TraceListener listener)
		{
			this.AddListener(listener);
		}

		void ILogSourceAdmin.RemoveListener(System.Diagnostics.TraceListener listener)
		{
			this.RemoveListener(listener);
		}
		#endregion
	}
}

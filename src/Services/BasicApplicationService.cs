using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services.Log;
using Ixriren.Framework.Services.Monitoring;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Base class for a simple application service
    /// </summary>
    /// <example>Elements that
    /// <list type="bullet">
    /// <item>Can log -and this content will be associated to the framework
    ///  log as they are hosted within a hub</item>
    /// <item>Have a <see cref="CurrentHub">current hub</see></item>
    /// <item>Can be monitored/measured</item>
    /// </list></example>
    [ServiceDependency(
        typeof (ILogService)
        )]
    public abstract class BasicApplicationService : MonitorableElement, IBasicApplicationService
    {
        private const string LOGSOURCE_CODE = "LogSourceCode";
        private const string SERVICE_IMPLEMENTATION_TYPE = "ServiceImplementationType";

        private bool _started;
        private IHub _currentHub;
        private string _logSourceCode;
        private ILogSource _logSource;

        /// <summary>
        /// Constructor
        /// </summary>
        protected BasicApplicationService(string logSourceCode)
        {
            Check.CheckIsNotNullOrEmpty(logSourceCode, () =>
                                                           {
                                                               Check.ThrowNull("logSourceCode",
                                                                               ServicesMessageConstants.INVALID_LOGSOURCENAME);
                                                           });

            // The root log source code is reserved, so no service may log under it. This runs
            // after the null and empty check, so the comparison always sees a real value.
            if (logSourceCode == RootLogSourceReference.Instance.SourceCode)
            {
                throw LogException.Create_LOG_ROOT_RESERVED();
            }

            _logSourceCode = logSourceCode;
        }

        /// <summary>
        /// Constructor (log source reference version)
        /// </summary>
        protected BasicApplicationService(ILogSourceReference logSourceReference)
        {
            Check.CheckIsNotNull(logSourceReference, () =>
                                                         {
                                                             Check.ThrowNull("logSourceReference");
                                                         });
            // Only the code string is kept. The reference object is not held after construction.
            Check.CheckIsNotNullOrEmpty(logSourceReference.SourceCode, () =>
                                                                           {
                                                                               Check.ThrowNull("logSourceCode",
                                                                                               ServicesMessageConstants.INVALID_LOGSOURCENAME);
                                                                           });

            if (logSourceReference.SourceCode == RootLogSourceReference.Instance.SourceCode)
            {
                throw LogException.Create_LOG_ROOT_RESERVED();
            }

            _logSourceCode = logSourceReference.SourceCode;
        }

        /// <summary>
        /// Gets the current hub in which is running the service.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value", Justification = "Method does nothing, but still there with ObsoleteSince")]
        protected IHub CurrentHub
        {
            get
            {
                // _currentHub is set only by Start and holds a hub from then on. Reading this
                // before the first Start throws.
                if (_currentHub != null)
                    return _currentHub;

                throw HubManagerException.Create_NoCurrentHubServiceNotStarted();
            }
            // Assignments are ignored; only Start writes _currentHub.
            [ObsoleteSince(2013, 8, 9, "Setting this property has no effect anymore.")]
            set { }
        }

        /// <summary>
        /// Name of the current hub in which is running the service.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "value", Justification = "Method does nothing, but still there with ObsoleteSince")]
        protected string CurrentHubName
        {
            get
            {
                // Throws the same way as CurrentHub when no hub has been set.
                return CurrentHub.Name;
            }
            [ObsoleteSince(2013, 8, 9, "Setting this property has no effect anymore.")]
            set { }
        }

        /// <summary>
        /// Gives log source for this service.
        /// </summary>
        protected ILogSource Log
        {
            get
            {
                // Resolved on first use because the log service is reached through the hub. Using
                // Log before Start therefore throws, and this includes constructors.
                if (_logSource == null)
                {
                    _logSource = CurrentHub.GetService<ILogService>().GetLogSource(_logSourceCode);
                }

                return _logSource;
            }
        }

        /// <summary>
        /// Base service log category (defaults to type name).
        /// </summary>
        /// <remarks>This property is obsolete. See <see cref="ILogSourceExtensions"/>.</remarks>
        [ObsoleteSince(2013, 8, 9, "Please use categories provided through ILogSourceExtensions.")]
        protected virtual string LogCategory
        {
            get
            {
                return GetType().Name;
            }
        }

        /// <summary>
        /// Actions performed in order to start the component.
        /// </summary>
        /// <remarks>Implement to initialize your component.</remarks>
        protected virtual void OnStart()
        {
        }

        /// <summary>
        /// Actions performed before <see cref="OnStop"/>.
        /// </summary>
        protected virtual void OnStopping()
        {
        }

        /// <summary>
        /// Actions performed in order to stop the component.
        /// </summary>
        /// <remarks>Implement to release resources of your component.</remarks>
        protected virtual void OnStop()
        {
        }

        /// <summary>
        /// Explicit interface member, so it can only be called through IBasicApplicationService.
        /// The hub is stored before OnStart so overrides can use CurrentHub and Log. _started is
        /// set only after OnStart returns, so if OnStart throws, IsStarted stays false while the
        /// hub stays stored.
        /// </summary>
        void IBasicApplicationService.Start(IHub hub)
        {
            Check.CheckIsNotNull(hub, () => { Check.ThrowNull("hub"); });

            _currentHub = hub;
            OnStart();
            _started = true;
        }

        void IBasicApplicationService.Stopping(IHub hub)
        {
            Check.CheckIsNotNull(hub, () => { Check.ThrowNull("hub"); });

            // hub is checked but not otherwise used; overrides see the hub from Start through
            // CurrentHub.
            OnStopping();
        }

        void IBasicApplicationService.Stop(IHub hub)
        {
            Check.CheckIsNotNull(hub, () => { Check.ThrowNull("hub"); });

            // OnStop runs before the cached log source is dropped, so overrides can still log. A
            // later Start resolves the log source again. _started is cleared last.
            OnStop();
            CurrentHub = null;
            _logSource = null;
            _started = false;
        }

        bool IBasicApplicationService.IsStarted
        {
            get { return _started; }
        }

        #region Monitoring
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
        protected override void GetMonitorableAttributes(IDictionary<string, Type> monitorableAttributes)
        {
            base.GetMonitorableAttributes(monitorableAttributes);

            // Dictionary.Add throws on a duplicate key, so derived classes must use keys other
            // than these. The base class entries are added first.
            monitorableAttributes.Add(LOGSOURCE_CODE, typeof(string));
            monitorableAttributes.Add(SERVICE_IMPLEMENTATION_TYPE, typeof(Type));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
        protected override void OnStartMonitoring(IDictionary<string, Func<object>> monitorableFunc)
        {
            base.OnStartMonitoring(monitorableFunc);

            // The lambdas read state each time they are evaluated, so monitoring sees current
            // values.
            monitorableFunc.Add(LOGSOURCE_CODE, () => { return _logSourceCode; });
            // This reports the runtime type of the concrete service.
            monitorableFunc.Add(SERVICE_IMPLEMENTATION_TYPE, () => { return GetType().AssemblyQualifiedName; });
        }
        #endregion
    }
}

using System.Diagnostics;
using System.Linq;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Provides helpers to improve debugged view.
    /// </summary>
    internal class HubDebuggerViewer
    {
        /// <summary>
        /// Wraps a hub so that the debugger shows its registered services as a flat array.
        /// </summary>
        private Hub _hub;

        public HubDebuggerViewer(Hub hub)
        {
            _hub = hub;
        }

        /// <summary>
        /// Gets the services registered in the hub.
        /// </summary>
        /// <value>
        /// The registered services, or an empty array when the hub is not started.
        /// </value>
        [DebuggerDisplay("Count={Services.Length}", Name = "Services")]
        public ServiceInformation[] Services
        {
            get
            {
                // A hub that is not started gives an empty array rather than reading
                // RegisteredServices. This keeps the debugger view from touching service state
                // before start.
                if (this._hub.IsStarted)
                    return this._hub.RegisteredServices.ToArray();
                else
                    return new ServiceInformation[] { };
            }
        }
    }
}

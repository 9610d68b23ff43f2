using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Ixriren.Framework.Diagnostics
{
    internal static class TraceListenerHelper
    {
        /// <summary>
        /// Writes one error entry to the Windows Application log under the assembly's product name.
        /// Nothing in here catches exceptions, so any failure goes back to the caller.
        /// </summary>
        internal static void LogTraceListenerError(Exception exception, TraceListener listener)
        {
            // The event log API (advapi32) exists on Windows only; elsewhere the error is only kept
            // by the listener.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            // get the windows event log provider registered as my source
            var eventSource = NativeMethods.RegisterEventSource(null, ((AssemblyProductAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product);
            try
            {
                // there is a least one gotcha in the mix "CommandLine parameter substitution must be IntPtr.Size in length"
                var pinnedHandles = GCHandle.Alloc(CbpMessageIDConstants.GetTraceListenerError(listener.Name, listener.GetType(), exception),
                                                   GCHandleType.Pinned);
                var arrayOfStrings = new IntPtr[1];
                var pinnedArray = GCHandle.Alloc(arrayOfStrings, GCHandleType.Pinned);
                try
                {
                    arrayOfStrings[0] = pinnedHandles.AddrOfPinnedObject();

                    // now down to the business, free text, event id 0, userdata null, ...finally my pinned command line params
                    NativeMethods.ReportEvent(eventSource, 1, 0, 0, null, 1, 0,
                                              new HandleRef(listener, pinnedArray.AddrOfPinnedObject()), new byte[0]);
                }
                finally
                {
                    // free the pinned handles
                    if (pinnedHandles.IsAllocated)
                    {
                        pinnedHandles.Free();
                    }

                    // Both handles are freed before the source is deregistered; the native call
                    // has returned by then.
                    pinnedArray.Free();
                }
            }
            finally
            {
                // clean up
                if (eventSource != IntPtr.Zero)
                {
                    NativeMethods.DeregisterEventSource(eventSource);
                }
            }
        }
    }
}

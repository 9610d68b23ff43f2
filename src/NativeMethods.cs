/*
 * P/Invoke declarations for advapi32: registering an event log source, reporting events and
 * deregistering the source; and acquiring, querying and releasing a CryptoAPI provider context.
 * Each acquired handle must go back through its own release call: DeregisterEventSource for
 * RegisterEventSource, CryptReleaseContext for CryptAcquireContext. SetLastError lets callers read
 * the Win32 error with Marshal.GetLastWin32Error after a false or zero result.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Ixriren.Framework
{
    /// <summary>
    /// Windows API calls (advapi32): the event log and the CryptoAPI key containers.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr RegisterEventSource(string uncServerName, string sourceName);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool ReportEvent(IntPtr eventLog, short type, short category, int eventId, byte[] userSid, short numStrings, int dataSize, HandleRef strings, byte[] rawData);

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool DeregisterEventSource(IntPtr eventLog);

        /// <summary>
        /// With the Ansi charset this binds to the A form of the function, so container and
        /// provider names are passed as ANSI strings. The event log calls use the Unicode (W)
        /// forms.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CryptAcquireContext(out IntPtr provider, string container, string providerName, uint providerType, uint flags);

        /// <summary>
        /// dataLength goes in as the buffer size and comes back as the length the provider wrote or
        /// needs.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CryptGetProvParam(IntPtr provider, uint param, StringBuilder data, ref uint dataLength, uint flags);

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CryptReleaseContext(IntPtr provider, uint flags);
    }
}

/*
 * Serializes work on a name across processes and sessions with a named global mutex, acquired in
 * the constructor and released on Dispose. The name is MD5-hashed and written as Global\{hex},
 * giving a valid mutex name for any input; equal inputs map to the same mutex.
 */
using System;
using System.Globalization;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;

namespace Ixriren.Framework.Configuration
{
    /// <summary>
    /// Wrapper style mutex.
    /// </summary>
    internal class LockMutex : IDisposable
    {
        private Mutex _mutex;
        private bool _owned;

        public LockMutex(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Le paramètre ne doit pas être NULL");
            }

            // Created without initial ownership; the wait at the end of the constructor acquires
            // it.
            _mutex = new Mutex(false, AddGlobalPrefix(ComputeHash(name)));

            SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

            // Grants Everyone full control so processes running under other accounts can open and
            // wait on the same mutex.
            MutexAccessRule rule = new MutexAccessRule(sid, MutexRights.FullControl, AccessControlType.Allow);
            MutexSecurity mutexSecurity = new MutexSecurity();
            mutexSecurity.AddAccessRule(rule);
            // Mutex access control exists on Windows only (Mono throws PlatformNotSupportedException).
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                _mutex.SetAccessControl(mutexSecurity);
            }
            // Waits with no timeout; an abandoned mutex surfaces here as AbandonedMutexException.
            _owned = _mutex.WaitOne();
        }

        /// <summary>
        /// Only the owner thread can release the mutex, so the finalizer thread never does.
        /// </summary>
        ~LockMutex()
        {
            _owned = false;
            Dispose();
        }

        public void Dispose()
        {
            if (_mutex != null)
            {
                // _owned is cleared before releasing, so a second Dispose does not release again.
                if (_owned)
                {
                    _owned = false;
                    _mutex.ReleaseMutex();
                }
                _mutex.Dispose();
            }
            GC.SuppressFinalize(this);
        }

        private static string ComputeHash(string stringToHash)
        {
            // ASCII turns each non-ASCII character into '?', so names differing only in such
            // characters share a mutex.
            byte[] inputBytes = Encoding.ASCII.GetBytes(stringToHash);
            using (var hash = new MD5CryptoServiceProvider())
            {
                return ByteArrayToString(hash.ComputeHash(inputBytes));
            }
        }

        private static string ByteArrayToString(byte[] arrInput)
        {
            int i;
            var sOutput = new StringBuilder(arrInput.Length);
            for (i = 0; i <= arrInput.Length - 2; i++)
            {
                sOutput.Append(arrInput[i].ToString("X2", CultureInfo.InvariantCulture));
            }
            return sOutput.ToString();
        }

        private static string AddGlobalPrefix(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Le paramètre ne doit pas être NULL");
            }
            // Doubled braces emit literal braces: hash "AB12" gives Global\{AB12}; the Global
            // prefix makes the mutex visible across terminal sessions.
            return string.Format(CultureInfo.InvariantCulture, @"Global\{{{0}}}", name);
        }
    }
}

/*
 * Captures the current environment in the constructor: thread identity, culture and thread id, the
 * machine name and its IP addresses, the application domain's identity, trust, permissions,
 * directories and setup information, and the loaded assemblies. Most values are read once into
 * plain properties. IPAddresses and Assemblies are deferred LINQ queries over arrays fetched at
 * construction. Their filtering, ordering and projection therefore run again each time they are
 * enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Ixriren.Framework.Diagnostics
{
    public class EnvironmentSnapshot
    {
        public EnvironmentSnapshot()
        {
            Shot();
        }

        public string IdentityName { get; private set; }
        public string CurrentCulture { get; private set; }
        public string MachineName { get; private set; }
        public IEnumerable<string> IPAddresses { get; private set; }
        public int ManagedThreadId { get; private set; }

        public string ApplicationIdentity { get; private set; }
        public string ApplicationTrust { get; private set; }
        public string BaseDirectory { get; private set; }
        public string DynamicDirectory { get; private set; }
        public string FriendlyName { get; private set; }
        public int CurrentDomainId { get; private set; }
        public string PermissionSet { get; private set; }
        public string RelativeSearchPath { get; private set; }

        public string ApplicationName { get; private set; }
        public string ApplicationBase { get; private set; }
        public string CachePath { get; private set; }
        public string ConfigurationFile { get; private set; }
        public string PrivateBinPath { get; private set; }
        public IEnumerable<AssemblyInfoHelper> Assemblies { get; private set; }

        private void Shot()
        {
            this.IdentityName = Thread.CurrentPrincipal.Identity.Name;
            this.CurrentCulture = Thread.CurrentThread.CurrentCulture.Name;
            this.MachineName = Environment.MachineName;
            this.ManagedThreadId = Thread.CurrentThread.ManagedThreadId;
            // When ApplicationIdentity, ApplicationTrust or PermissionSet is absent, the property
            // holds the text "null", not a null reference; the other string properties may be
            // null.
            this.ApplicationIdentity = AppDomain.CurrentDomain.ApplicationIdentity != null ? AppDomain.CurrentDomain.ApplicationIdentity.FullName : "null";
            // Mono does not implement ApplicationTrust (NotImplementedException): it is read on Windows only.
            this.ApplicationTrust = Environment.OSVersion.Platform == PlatformID.Win32NT && AppDomain.CurrentDomain.ApplicationTrust != null ? AppDomain.CurrentDomain.ApplicationTrust.ToXml().ToString() : "null";
            this.BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            this.DynamicDirectory = AppDomain.CurrentDomain.DynamicDirectory;
            this.FriendlyName = AppDomain.CurrentDomain.FriendlyName;
            this.CurrentDomainId = AppDomain.CurrentDomain.Id;
            this.PermissionSet = AppDomain.CurrentDomain.PermissionSet != null ? AppDomain.CurrentDomain.PermissionSet.ToXml().ToString() : "null";
            this.RelativeSearchPath = AppDomain.CurrentDomain.RelativeSearchPath;
            this.ApplicationName = AppDomain.CurrentDomain.SetupInformation.ApplicationName;
            this.ApplicationBase = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            this.CachePath = AppDomain.CurrentDomain.SetupInformation.CachePath;
            this.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            this.PrivateBinPath = AppDomain.CurrentDomain.SetupInformation.PrivateBinPath;

            this.GetIPs();
            this.LoadAssemblies();
        }

        private void GetIPs()
        {
            // Resolves the machine's own name through DNS, so construction waits on name
            // resolution and throws if resolution fails.
            var host = Dns.GetHostEntry(Environment.MachineName);
            // Keeps IPv4 and IPv6 addresses that are not loopback. The address array is fixed
            // here, but the filter runs on each enumeration.
            this.IPAddresses = host.AddressList.Where(ip => (ip.AddressFamily == AddressFamily.InterNetwork || ip.AddressFamily == AddressFamily.InterNetworkV6) && !IPAddress.IsLoopback(ip)).Select(ip => ip.ToString());
        }

        private void LoadAssemblies()
        {
            // GetAssemblies runs now, so assemblies loaded later do not appear. Each enumeration
            // sorts again and builds new AssemblyInfoHelper objects, so two passes return
            // different instances.
            this.Assemblies = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.FullName).Select(a => new AssemblyInfoHelper(a));
        }
    }
}

// Stand-in for Windows Installer's install engine, shared by the standalone installer stand-in
// (IxrirenMsiInstaller.exe) and the installer service stand-in: installs a package file (see
// Package.cs), uninstalls a product and keeps the installed-products record that the
// Microsoft.Deployment.WindowsInstaller stand-in (stubs/WindowsInstaller) reads.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Ixriren.StandIns
{
    internal static class PackageInstaller
    {
        /// <summary>
        /// The installed-products record: one key per upgrade code (as "{GUID}" in upper case),
        /// with the values ProductCode, ProductVersion, ProductName, ProductId, InstallLocation and
        /// RegistryKeys (the keys the package wrote). Read by stubs/WindowsInstaller.
        /// </summary>
        public const string RecordKey = @"SOFTWARE\StandIns\WindowsInstaller\UpgradeCodes";

        /// <summary>
        /// Root of the install folders: %ProgramFiles% when set (Windows sets it; tests set it),
        /// else the system's program files folder, else /opt (Mono has none).
        /// </summary>
        public static string ProgramFilesFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("ProgramFiles");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                }
                return string.IsNullOrEmpty(folder) ? "/opt" : folder;
            }
        }

        /// <summary>
        /// Installs the package: places its files, writes its registry values, starts its
        /// services (when startServices) and records it as installed, replacing any product of
        /// the same upgrade code. begin gets the step count; step is called before each step.
        /// </summary>
        public static void Install(Package package, IDictionary<string, string> arguments, bool startServices, Action<int> begin, Action step)
        {
            string installDir = Path.Combine(ProgramFilesFolder, package.InstallDir.Replace('\\', Path.DirectorySeparatorChar));
            IDictionary<string, string> properties = package.Properties(arguments, installDir);
            begin(package.StepCount);

            Directory.CreateDirectory(installDir);
            foreach (var file in package.Files)
            {
                step();
                string target = Path.Combine(installDir, (string)file.Attribute("name"));
                string payload = (string)file.Attribute("payload");
                if (payload != null)
                {
                    Payloads.Place(payload, target);
                }
                else
                {
                    File.WriteAllText(target, Package.Format(file.Value, properties));
                }
            }

            var writtenKeys = new List<string>();
            foreach (var registry in package.RegistryKeys)
            {
                string keyName = Redirect(Package.Format((string)registry.Attribute("key"), properties));
                writtenKeys.Add(keyName);
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
                {
                    foreach (var value in registry.Elements("value"))
                    {
                        step();
                        key.SetValue((string)value.Attribute("name"), Package.Format((string)value.Attribute("value"), properties));
                    }
                }
            }

            foreach (var service in package.Services)
            {
                step();
                if (startServices)
                {
                    string exe = Path.Combine(installDir, (string)service.Attribute("exe"));
                    using (Process.Start(new ProcessStartInfo(exe) { UseShellExecute = true, WorkingDirectory = installDir }))
                    {
                    }
                }
            }

            step();
            using (RegistryKey record = Registry.LocalMachine.CreateSubKey(RecordKey + @"\" + RecordName(package.UpgradeCode)))
            {
                record.SetValue("ProductCode", package.ProductCode ?? string.Empty);
                record.SetValue("ProductVersion", package.Version.ToString());
                record.SetValue("ProductName", package.Name ?? string.Empty);
                record.SetValue("ProductId", package.ProductId ?? string.Empty);
                record.SetValue("InstallLocation", installDir);
                record.SetValue("RegistryKeys", writtenKeys.ToArray(), RegistryValueKind.MultiString);
            }
        }

        /// <summary>
        /// Uninstalls the recorded product whose id is productId (ignoring case): its registry
        /// keys, its install folder and its record. Returns false when no such product is recorded.
        /// </summary>
        public static bool Uninstall(string productId)
        {
            using (RegistryKey records = Registry.LocalMachine.OpenSubKey(RecordKey, true))
            {
                if (records == null)
                {
                    return false;
                }
                foreach (string name in records.GetSubKeyNames())
                {
                    string installLocation;
                    string[] keys;
                    using (RegistryKey record = records.OpenSubKey(name))
                    {
                        if (!string.Equals((string)record.GetValue("ProductId"), productId, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        installLocation = (string)record.GetValue("InstallLocation");
                        keys = (string[])record.GetValue("RegistryKeys") ?? new string[0];
                    }
                    foreach (string key in keys)
                    {
                        Registry.LocalMachine.DeleteSubKeyTree(key, false);
                    }
                    if (!string.IsNullOrEmpty(installLocation) && Directory.Exists(installLocation))
                    {
                        Directory.Delete(installLocation, true);
                    }
                    records.DeleteSubKeyTree(name);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The installed version recorded for the upgrade code, or null.
        /// </summary>
        public static Version InstalledVersion(Guid upgradeCode)
        {
            using (RegistryKey record = Registry.LocalMachine.OpenSubKey(RecordKey + @"\" + RecordName(upgradeCode.ToString("B"))))
            {
                return record == null ? null : new Version((string)record.GetValue("ProductVersion"));
            }
        }

        private static string RecordName(string upgradeCode)
        {
            return new Guid(upgradeCode).ToString("B").ToUpperInvariant();
        }

        /// <summary>
        /// The packages are 32-bit: on a 64-bit system Windows redirects their SOFTWARE keys to
        /// SOFTWARE\Wow6432Node, where a 64-bit reader (the downloader's launch) looks for them.
        /// </summary>
        private static string Redirect(string keyName)
        {
            const string software = @"SOFTWARE\";
            if (Environment.Is64BitOperatingSystem && keyName.StartsWith(software, StringComparison.OrdinalIgnoreCase))
            {
                return software + @"Wow6432Node\" + keyName.Substring(software.Length);
            }
            return keyName;
        }
    }
}

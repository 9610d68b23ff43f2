/*
 * Reports on the running program's entry point: its name, file, version and application name. Each
 * property asks a new AppDomainManager for the entry assembly. When that is null, it falls back to
 * the first command-line argument or the main module file. No state is shared, so every read
 * recomputes its answer.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Ixriren.Framework.Reflection
{
    public static class AssemblyHelper
    {
		public static string EntryAssembly
		{
			get
			{
				var appDomain = new AppDomainManager();
				if (appDomain.EntryAssembly != null)
					return appDomain.EntryAssembly.FullName;

				return Environment.GetCommandLineArgs()[0];
			}
		}

		public static FileInfo EntryAssemblyFile
		{
			get
			{
				var appDomain = new AppDomainManager();
				if (appDomain.EntryAssembly != null)
					return new FileInfo(appDomain.EntryAssembly.Location);

				return new FileInfo(Environment.GetCommandLineArgs()[0]);
			}
		}

		public static Version EntryAssemblyVersion
		{
			get
			{
				var appDomain = new AppDomainManager();
				if (appDomain.EntryAssembly != null)
					return appDomain.EntryAssembly.GetName().Version;

				{
					var versionInfo = FileVersionInfo.GetVersionInfo(Process.GetCurrentProcess().MainModule.FileName);
					if(versionInfo.FileVersion != null)
					{
						Version version = null;
						ExceptionHelper.TryCatch<ArgumentException, ArgumentNullException, ArgumentOutOfRangeException, FormatException, OverflowException>(()=>
							{
					            version = new Version(versionInfo.FileVersion);
							},
							_ =>
							{});
						
						if(version != null)
						{
							return version;
						}
					}

					Version productVersion = null;
					ExceptionHelper.TryCatch<ArgumentException, ArgumentNullException, ArgumentOutOfRangeException, FormatException, OverflowException>(()=>
						{
				            productVersion = new Version(versionInfo.ProductVersion);				            
						},
						exception =>
						{
							// Unlike the first attempt, a ProductVersion that is null or will not
							// parse ends the lookup with an exception carrying the raw text.
							throw CommonException.Create_NoEntryAssemblyVersion(versionInfo.ProductVersion, exception);
						});

					return productVersion;
				}
			}
		}

		public static string EntryAssemblyApplicationName
		{
			get
			{
				string appName = string.Empty;
				if (AppDomain.CurrentDomain.SetupInformation != null)
				{
					appName = AppDomain.CurrentDomain.SetupInformation.ApplicationName;
					if (string.IsNullOrWhiteSpace(appName))
					{
						// Falls back to the configuration file's name minus its last extension, so
						// "App.exe.config" becomes "App.exe", which the check below trims to
						// "App".
						appName =
                            Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
					}
				}
				else
				{
					appName = new FileInfo(Environment.GetCommandLineArgs()[0]).Name;
				}

				if (appName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
				{
					appName = appName.Substring(0, appName.Length - 4);
				}

				return appName;
			}
		}
    }
}

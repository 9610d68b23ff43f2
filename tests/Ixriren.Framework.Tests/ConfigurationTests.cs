/*
 * Exercises configuration loading and saving on real temporary folders. ConfigurationFactory
 * merges a folder's files with its sibling Common folder or fetches a document over HTTP,
 * ConfigurationWriter splits sections back into files, and ApplicationPlatform supplies the
 * per-platform data and cache paths. Each test instance gets its own temporary root, filled
 * through Folder, and Dispose removes the root and clears the platform name. The tests run in the
 * non-parallel Platform collection because ApplicationPlatform.Name is process-wide.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Ixriren.Framework.Configuration;
using Ixriren.Framework.Diagnostics;
using Xunit;

namespace Ixriren.Framework.Tests
{
    /// <summary>
    /// Tests that set the process-wide application platform run alone.
    /// </summary>
    [CollectionDefinition("Platform", DisableParallelization = true)]
    public class PlatformCollection
    {
    }

    [Collection("Platform")]
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// This is the file extension the loader and writer expect; Folder and the assertions build
        /// file names with it.
        /// </summary>
        private const string Extension = ConfigurationConstants.CONFIGURATION_FILE_EXTENSION;

        /// <summary>
        /// A plain section, which stays in the configuration's own folder on save.
        /// </summary>
        public class SpecificSection : ConfigurationSection
        {
            [ConfigurationProperty("value")]
            public string Value
            {
                get { return (string)this["value"]; }
            }
        }

        /// <summary>
        /// This section derives from CommonConfigurationSection. On save it lands in the Common
        /// folder, and on load it is read from there.
        /// </summary>
        public class SharedSection : CommonConfigurationSection
        {
            [ConfigurationProperty("value")]
            public string Value
            {
                get { return (string)this["value"]; }
            }
        }

        /// <summary>
        /// Declares the three sections by assembly-qualified type. Section x uses IgnoreSection, so
        /// its content is not parsed, which lets the test inspect the raw merged file to see which
        /// copy survived.
        /// </summary>
        private const string Sections = "<configSections>"
            + "<section name='x' type='System.Configuration.IgnoreSection, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a' />"
            + "<section name='specific' type='Ixriren.Framework.Tests.ConfigurationTests+SpecificSection, Ixriren.Framework.Tests' />"
            + "<section name='shared' type='Ixriren.Framework.Tests.ConfigurationTests+SharedSection, Ixriren.Framework.Tests' />"
            + "</configSections>";

        /// <summary>
        /// The root is unique per test, since xUnit creates a new instance for each test.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Creates the named folder under the root and writes each argument into it as f0, f1 and
        /// so on, each wrapped in a configuration element, then returns the folder path.
        /// </summary>
        private string Folder(string name, params string[] files)
        {
            var folder = Path.Combine(_root, name);
            Directory.CreateDirectory(folder);
            for (var i = 0; i < files.Length; i++)
                File.WriteAllText(Path.Combine(folder, "f" + i + Extension), "<configuration>" + files[i] + "</configuration>");
            return folder;
        }

        public void Dispose()
        {
            // Clears the process-wide platform so later tests start without one.
            ApplicationPlatform.Name = null;
            if (Directory.Exists(_root))
                Directory.Delete(_root, true);
        }

        [Fact]
        public void FolderConfigurationMergesItsFilesWithTheCommonFolder()
        {
            var folder = Folder("Config",
                Sections + "<specific value='local' /><appSettings><add key='a' value='1' /></appSettings>",
                "<appSettings><add key='b' value='2' /></appSettings><x><value>local</value></x>");
            // The Common folder sits beside Config with Common appended to the name. It declares
            // no sections; the declarations come from f0 in Config.
            Folder("ConfigCommon", "<appSettings><add key='c' value='3' /></appSettings><shared value='common' /><x><value>common</value></x>");

            string loaded;
            using (var configuration = ConfigurationFactory.GetConfiguration(folder))
            {
                var settings = configuration.Configuration.AppSettings.Settings;
                // Keys from both files in Config and from the Common folder all appear in a single
                // AppSettings.
                Assert.Equal(new[] { "1", "2", "3" }, new[] { "a", "b", "c" }.Select(k => settings[k].Value));
                Assert.Equal("local", configuration.Configuration.GetSection<SpecificSection>("specific").Value);
                Assert.Equal("common", configuration.Configuration.GetSection<SharedSection>("shared").Value);
                loaded = configuration.Configuration.FilePath;
                // Both folders define x, and the merged file keeps only the Common copy.
                Assert.Equal("common", XDocument.Load(loaded).Descendants("value").Single().Value);
                Assert.Equal(Path.Combine(_root, "ConfigCommon"), configuration.ConfigurationMetadata.Single(m => m.Key == "ConfigCommonPath").Value);
            }

            // The merged file is temporary and is deleted when the configuration is disposed.
            Assert.False(File.Exists(loaded));
        }

        [Fact]
        public void FolderConfigurationErrors()
        {
            var empty = Folder("Empty");
            // An empty folder and a missing folder fail only when Configuration is read, each with
            // its own id. An unsupported URI scheme fails inside GetConfiguration itself.
            Assert.Equal("CBP50053", Assert.Throws<CommonException>(() => ConfigurationFactory.GetConfiguration(empty).Configuration).CbpErrorId);
            Assert.Equal("CBP50052", Assert.Throws<CommonException>(() => ConfigurationFactory.GetConfiguration(empty + "-missing").Configuration).CbpErrorId);
            Assert.Equal("CBP50050", Assert.Throws<CommonException>(() => ConfigurationFactory.GetConfiguration("ftp://host/config")).CbpErrorId);
        }

        /// <summary>
        /// Sets a unique platform name so the test's program data folder cannot clash with any
        /// other, and returns that folder.
        /// </summary>
        private static string UsePlatform()
        {
            ApplicationPlatform.Name = "Tests-" + Guid.NewGuid().ToString("N");
            return ApplicationPlatform.GetProgramDataPath();
        }

        [Fact]
        public void PlatformCacheKeepsTheMergedConfiguration()
        {
            var folder = Folder("Config", "<appSettings><add key='a' value='1' /></appSettings>");
            var data = UsePlatform();
            try
            {
                string cache;
                using (var configuration = ConfigurationFactory.GetConfiguration(folder))
                {
                    Assert.Equal("1", configuration.Configuration.AppSettings.Settings["a"].Value);
                    // With a platform set, the merged result is also kept as a cache file in the
                    // platform's ConfigCache folder. That file is separate from the one the
                    // configuration was loaded from, and it still exists after dispose.
                    cache = (string)configuration.ConfigurationMetadata.Single(m => m.Key == "ConfigCachePath").Value;
                    Assert.Equal(ApplicationPlatform.GetConfigurationCachePath(), Path.GetDirectoryName(cache));
                    Assert.NotEqual(cache, configuration.Configuration.FilePath);
                }

                Assert.True(File.Exists(cache));
                Assert.Equal(Path.Combine(data, "Configuration", "ConfigCache"), ApplicationPlatform.GetConfigurationCachePath());
                // The %appPlatformData% token expands to the platform data path.
                Assert.Equal(Path.Combine(data, "logs", "a.log"), ApplicationPlatform.ResolveApplicationPlatformDataFolderName(Path.Combine("%appPlatformData%", "logs", "a.log")));
            }
            finally
            {
                Directory.Delete(data, true);
            }

            ApplicationPlatform.Name = null;
            // Without a platform name, configuration paths cannot be resolved and the call throws.
            // Text that has no token passes through unchanged.
            Assert.Equal("CBP52420", Assert.Throws<CommonException>(() => ApplicationPlatform.GetConfigurationPath()).CbpErrorId);
            Assert.Equal("plain", ApplicationPlatform.ResolveApplicationPlatformDataFolderName("plain"));
        }

        [Fact]
        public void HttpConfigurationIsCachedAndKeptOnNotModified()
        {
            var body = "<configuration><appSettings><add key='a' value='web' /></appSettings></configuration>";
            string etag;
            // This is the tag the server compares against If-None-Match: the quoted Base64 of the
            // MD5 of the body's UTF-16 bytes. The loader must send exactly this value on its
            // second request for the server to answer 304.
            using (var md5 = MD5.Create())
                etag = "\"" + Convert.ToBase64String(md5.ComputeHash(Encoding.Unicode.GetBytes(body))) + "\"";

            var port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var answers = new System.Collections.Concurrent.ConcurrentQueue<int>();
            // Serves requests until GetContext throws, which happens once the listener is stopped
            // in finally; that ends the task.
            var server = Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    // A request for /broken always gets 500. Otherwise a matching If-None-Match
                    // gets 304 with no body, and anything else gets 200 with the body. Each status
                    // is queued for the assertion below.
                    var status = context.Request.Url.AbsolutePath == "/broken" ? 500 : context.Request.Headers["If-None-Match"] == etag ? 304 : 200;
                    answers.Enqueue(status);
                    context.Response.StatusCode = status;
                    if (status == 200)
                    {
                        var bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    }

                    context.Response.Close();
                }
            });

            var data = UsePlatform();
            try
            {
                var address = new Uri("http://127.0.0.1:" + port + "/config");
                // The address is loaded twice. The first load downloads the body; the second sends
                // the tag, gets 304, and still reads the value from the cached copy.
                for (var i = 0; i < 2; i++)
                {
                    using (var configuration = ConfigurationFactory.GetConfiguration(address))
                        Assert.Equal("web", configuration.Configuration.AppSettings.Settings["a"].Value);
                }

                Assert.Equal(new[] { 200, 304 }, answers);
                // A 500 response makes reading Configuration fail with its own id.
                var error = Assert.Throws<CommonException>(() => ConfigurationFactory.GetConfiguration(new Uri(address, "/broken")).Configuration);
                Assert.Equal("CBP50054", error.CbpErrorId);
            }
            finally
            {
                // Stopping the listener unblocks GetContext, so the server task can finish within
                // the wait.
                listener.Stop();
                server.Wait(5000);
                Directory.Delete(data, true);
            }
        }

        /// <summary>
        /// Binding to port 0 lets the system pick an unused loopback port, which is read back and
        /// released so HttpListener can use it.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void WriterSplitsCommonSectionsIntoTheCommonFolder()
        {
            var folder = Folder("Config", Sections + "<specific value='s' /><shared value='c' />");
            var common = Folder("ConfigCommon", "<appSettings />");

            // Loading and then saving to the same folder rewrites it as one file per section.
            using (var configuration = ConfigurationFactory.GetConfiguration(folder))
                ConfigurationWriter.Save(configuration.Configuration, folder);

            // The plain section lands in Config and the common-based one in ConfigCommon, and the
            // old f0 in ConfigCommon is removed.
            Assert.True(File.Exists(Path.Combine(folder, "specific" + Extension)));
            Assert.False(File.Exists(Path.Combine(folder, "shared" + Extension)));
            Assert.True(File.Exists(Path.Combine(common, "shared" + Extension)));
            Assert.False(File.Exists(Path.Combine(common, "specific" + Extension)));
            Assert.False(File.Exists(Path.Combine(common, "f0" + Extension)));

            // Reloading the rewritten folders gives the same values, so the split files merge back
            // together.
            using (var configuration = ConfigurationFactory.GetConfiguration(folder))
            {
                Assert.Equal("s", configuration.Configuration.GetSection<SpecificSection>("specific").Value);
                Assert.Equal("c", configuration.Configuration.GetSection<SharedSection>("shared").Value);
            }

            using (var configuration = ConfigurationFactory.GetConfiguration(folder))
                Assert.Equal("CBP50056", Assert.Throws<CommonException>(() => ConfigurationWriter.Save(configuration.Configuration, folder + "-missing")).CbpErrorId);
        }
    
        [Fact]
        [Obsolete("IxrirenConfigurationManager is obsolete")]
        public void ConfigurationManagerMergesFoldersAndSavesOneFilePerSection()
        {
            var first = Folder("First", "<appSettings><add key='a' value='1' /></appSettings>");
            var second = Folder("Second", "<appSettings><add key='b' value='2' /></appSettings><connectionStrings />");
            // The folders are given as first, second, first. Values from both folders appear in
            // the merged settings.
            using (var manager = new IxrirenConfigurationManager(first, second, first))
            {
                var settings = manager.GetSection<AppSettingsSection>("appSettings").Settings;
                Assert.Equal("12", settings["a"].Value + settings["b"].Value);
                // A missing section yields null by default and throws when the second argument is
                // true.
                Assert.Null(manager.GetSection<AppSettingsSection>("none"));
                Assert.Throws<InvalidOperationException>(() => manager.GetSection<AppSettingsSection>("none", true));
                // After Save, the first folder holds connectionStrings, which came only from
                // second, as its own file, and f0 is gone.
                manager.Save();
            }

            Assert.True(File.Exists(Path.Combine(first, "connectionStrings" + Extension)));
            Assert.False(File.Exists(Path.Combine(first, "f0" + Extension)));
        }


        [Fact]
        public void ProfilerIsEnabledByTheConfigFolderAndTimesCounters()
        {
            // The test expects profiling to be enabled in the test run's configuration.
            Assert.True(Profiler.Enabled);
            var log = new RecordingLogSource();
            // Start, Step and Stop each write one line to the log, three in all, and the first
            // line starts with the category passed to Start. Step and Stop return elapsed times,
            // and the step time never exceeds the total.
            var counter = Profiler.Start("work", log, "perf");
            var step = Profiler.Step(counter, "half");
            var total = Profiler.Stop(counter);
            Assert.True(total >= step && step >= 0);
            Assert.Equal(3, log.Lines.Count);
            Assert.StartsWith("perf: Counter 'work'", log.Lines[0]);
            Assert.EndsWith(" - half", log.Lines[1]);

            // Stopping a counter a second time fails. A blank name or a null counter is rejected
            // as a null argument.
            Assert.Equal("CBP50128", Assert.Throws<CbpException>(() => Profiler.Stop(counter)).CbpErrorId);
            Assert.Throws<ArgumentNullException>(() => Profiler.Start(" "));
            Assert.Throws<ArgumentNullException>(() => Profiler.Step(null));
        }
    }
}

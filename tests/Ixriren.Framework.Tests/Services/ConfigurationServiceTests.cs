/*
 * Tests the hub's configuration service against folders built by ConfigFolder: reading declared
 * sections, the null or fallback result for an undeclared one, the resolved config path, switching
 * a hub to another folder, and the error a missing folder gives. Each test uses a unique hub name
 * so hubs from other tests are never found.
 */
using System;
using System.IO;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Configuration;
using Xunit;

namespace Ixriren.Framework.Tests.Services
{
    public class ConfigurationServiceTests
    {
        private static string NewName()
        {
            return "configuration-" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Writes only a hub element whose servicesPath attribute lets a test tell which folder a
        /// hub read.
        /// </summary>
        private static ConfigFolder WithServicesPath(string path)
        {
            return new ConfigFolder("<hub servicesPath=\"" + path + "\"/>");
        }

        [Fact]
        public void SectionsAreReadFromTheHubConfigurationFolder()
        {
            using (var folder = WithServicesPath("plugins"))
            {
                var hub = HubFactory.CreateInstance(NewName(), folder.Path);
                var configuration = hub.GetService<IConfigurationService>();
                var fallback = new LogConfigurationSection();

                Assert.Equal("plugins", configuration.GetSection<HubConfigurationSection>(ConfigurationConstants.Hub).ServicesPath);
                // An undeclared section gives null from the single-argument overload, while the
                // two-argument overload returns the very fallback instance.
                Assert.Null(configuration.GetSection<LogConfigurationSection>("ixriren.framework.services/undeclared"));
                Assert.Same(fallback, configuration.GetSection("ixriren.framework.services/undeclared", fallback));
                // ConfigPath is a Uri; its LocalPath is compared against the full form of the
                // folder path.
                Assert.Equal(Path.GetFullPath(folder.Path), configuration.ConfigPath.LocalPath);
                hub.Stop(null);
            }
        }

        [Fact]
        public void ANewConfigurationPathRestartsTheHubOnIt()
        {
            using (var first = WithServicesPath("first"))
            using (var second = WithServicesPath("second"))
            {
                var hub = HubFactory.CreateInstance(NewName(), first.Path);
                hub.GetService<IConfigurationService>();

                // Changing the path leaves the hub stopped, and the next GetService starts it
                // again on the new folder, so "second" is read.
                hub.SetConfigurationPath(second.Path);

                Assert.False(hub.IsStarted);
                Assert.Equal("second", hub.GetService<IConfigurationService>().GetSection<HubConfigurationSection>(ConfigurationConstants.Hub).ServicesPath);
                hub.Stop(null);
            }
        }

        [Fact]
        public void AMissingConfigurationFolderFailsTheHubStart()
        {
            // This folder is never created; the failure only appears when the first GetService
            // starts the hub, wrapped as a HubManagerException over a CommonException.
            var hub = HubFactory.CreateInstance(NewName(), Path.Combine(Path.GetTempPath(), "ixr-missing-" + Guid.NewGuid().ToString("N")));

            var e = Assert.Throws<HubManagerException>(() => hub.GetService<IConfigurationService>());

            Assert.IsType<CommonException>(e.InnerException);
        }
    }
}

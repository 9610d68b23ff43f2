/*
 * Checks the server-side kits folder: which kits are published, their dependencies, package files
 * and resolved configuration, and the encoding of kit paths. The constructor climbs from the
 * output folder to the one that holds stubs/kits. It copies those files into a fresh temporary
 * folder and adds placeholder packages, so each test edits its own copy, and Dispose deletes that
 * copy. Each test builds its KitsDirectory after its edits so that the directory reads the changed
 * files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ixriren.Framework.Deployment;
using Xunit;

namespace Ixriren.Framework.Tests
{
    /// <summary>
    /// The kits folder on the server side, on a temporary copy of the sample folder stubs/kits.
    /// </summary>
    public class KitsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own GUID-named folder.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "kits-" + Guid.NewGuid().ToString("N"));

        public KitsTests()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walking up the parent folders finds the folder that holds the sample files, whatever
            // the depth of the build output.
            while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "kits")))
                root = root.Parent;
            Directory.CreateDirectory(_folder);
            foreach (var file in Directory.GetFiles(Path.Combine(root.FullName, "stubs", "kits")))
                File.Copy(file, Path.Combine(_folder, Path.GetFileName(file)));
            // Placeholder packages where the sample folder has none.
            foreach (var package in new[] { "SAMPLEBASE.msi", "SAMPLEAPP.msi", "IxrirenMsiInstallerService.msi" })
                if (!File.Exists(Path.Combine(_folder, package)))
                    File.WriteAllText(Path.Combine(_folder, package), package);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        string Kit(string name) => Path.Combine(_folder, name);

        void Edit(string name, string from, string to)
        {
            var text = File.ReadAllText(Kit(name));
            // Asserting that the text is present makes a changed sample fail here, instead of
            // leaving the file silently unedited.
            Assert.Contains(from, text);
            File.WriteAllText(Kit(name), text.Replace(from, to));
        }

        [Fact]
        public void PublishedKitsGiveTheirDependenciesPackageResolvedConfigurationAndKitPath()
        {
            var kits = new KitsDirectory(_folder);
            var app = kits.PublishedKits.Single(k => k.ProductId == "SAMPLEAPP");
            // Dependencies are resolved to kit objects, which carry their own product ids.
            Assert.Equal(new[] { "SAMPLEBASE" }, app.DependentKits.Select(k => k.ProductId));
            Assert.Equal(new Version(1, 0, 0, 0), app.ProductVersion);
            // The package path is looked up by product id and file name and points inside the kits
            // folder.
            Assert.Equal(Kit("SAMPLEAPP.msi"), kits.GetPublishedKitMsiFile(app.ProductId, app.MsiFileName));
            Assert.Equal(new FileInfo(Kit("SAMPLEAPP.msi")).Length, app.MsiFileSize);

            // The configuration lookup matches the id regardless of case, so sampleapp finds
            // SAMPLEAPP.
            var configuration = new KitConfiguration(kits.GetPublishedKitConfigurationFile("sampleapp"));
            // When the secure argument is true, the server URL is https with the given host, port
            // and path.
            var resolved = XElement.Parse(configuration.ResolveConfiguration("srv", 8443, true, "kits/"));
            Assert.Equal("https://srv:8443/kits/", resolved.Element("kitsServer").Attribute("url").Value);
            Assert.Equal("true", resolved.Element("msiDownloader").Attribute("debug").Value);
            // When it is false, the scheme is http, and an empty path leaves only the slash after
            // the port.
            Assert.Contains("\"http://srv:80/\"", configuration.ResolveConfiguration("srv", 80, false, ""));

            var path = KitInstallerHelper.EncodeKitPath('~', DownloaderOptions.InstallWithStandalone, app.ProductId, "srv", 8443, new[] { "apps", "kits" });
            // The layout is: separator, id, host, port, each segment, an empty segment as the end
            // marker, the options value, and a closing separator. InstallWithStandalone is written
            // as 1.
            Assert.Equal("~SAMPLEAPP~srv~8443~apps~kits~~1~", path);
            DownloaderOptions options;
            string productId, host;
            uint port;
            IList<string> segments;
            Assert.True(KitInstallerHelper.TryDecodeKitPath(path, '~', out options, out productId, out host, out port, out segments));
            Assert.Equal(Tuple.Create(DownloaderOptions.InstallWithStandalone, "SAMPLEAPP", "srv", 8443u), Tuple.Create(options, productId, host, port));
            Assert.Equal(new[] { "apps", "kits" }, segments);
        }

        /// <summary>
        /// Only the exact value true publishes a kit. Both false and 1 leave it unpublished, with
        /// or without its configuration file.
        /// </summary>
        [Theory]
        [InlineData("true", false)]
        [InlineData("false", true)]
        [InlineData("1", true)]
        public void AnUnpublishedKitIsUnknownButStillADependency(string published, bool withConfiguration)
        {
            Edit("SAMPLEBASE.xml", "published=\"true\"", "published=\"" + published + "\"");
            if (!withConfiguration)
                File.Delete(Kit("SAMPLEBASE.configuration"));
            var kits = new KitsDirectory(_folder);

            Assert.DoesNotContain("SAMPLEBASE", kits.PublishedKits.Select(k => k.ProductId));
            // An unpublished kit is unknown to lookups by id, yet it is still listed as a
            // dependency of the kit that names it.
            Assert.Equal("DEP00001", Assert.Throws<DeploymentException>(() => kits.GetPublishedKitConfigurationFile("SAMPLEBASE")).CbpErrorId);
            Assert.Equal("SAMPLEBASE", kits.PublishedKits.Single(k => k.ProductId == "SAMPLEAPP").DependentKits.Single().ProductId);
        }

        [Fact]
        public void TwoKitsWithOneIdAreNeitherPublished()
        {
            // The copied description has the same product id under another file name.
            File.Copy(Kit("SAMPLEBASE.xml"), Kit("COPY.xml"));
            File.Copy(Kit("SAMPLEBASE.configuration"), Kit("COPY.configuration"));
            var kits = new KitsDirectory(_folder);

            // The duplicated id makes both descriptions ambiguous, so neither is published and
            // lookups by that id fail.
            Assert.DoesNotContain("SAMPLEBASE", kits.PublishedKits.Select(k => k.ProductId));
            Assert.Equal("DEP00001", Assert.Throws<DeploymentException>(() => kits.GetPublishedKitFile("SAMPLEBASE")).CbpErrorId);
        }

        [Fact]
        public void AMissingDependencyFailsWhenTheDependenciesAreRead()
        {
            File.Delete(Kit("SAMPLEBASE.xml"));
            // The dependent kit still loads without its dependency. The failure appears only when
            // DependentKits is enumerated.
            var app = new KitsDirectory(_folder).PublishedKits.Single(k => k.ProductId == "SAMPLEAPP");

            Assert.Throws<InvalidOperationException>(() => app.DependentKits.ToList());
        }

        /// <summary>
        /// Each row breaks one part of the description: the root tag, the upgrade code, the version
        /// (not a number, or a single component), the distribution attribute, the installer file
        /// attribute name, or the package file it names. Each break has its own error id.
        /// </summary>
        [Theory]
        [InlineData("<DOCUMENT>", "<DOCUMENT", "DEP00002")]
        [InlineData("upgradecode=\"{", "upgradecode=\"{X", "DEP00003")]
        [InlineData("productversion=\"1.0.0.0\"", "productversion=\"1.x\"", "DEP00004")]
        [InlineData("productversion=\"1.0.0.0\"", "productversion=\"3\"", "DEP00004")]
        [InlineData(" distribution=\"Samples\"", "", "DEP00005")]
        [InlineData("<INSTALLER filename=", "<INSTALLER file=", "DEP00006")]
        [InlineData("filename=\"SAMPLEBASE.msi\"", "filename=\"MISSING.msi\"", "DEP00007")]
        public void AnInvalidKitGivesItsDeploymentError(string from, string to, string id)
        {
            Edit("SAMPLEBASE.xml", from, to);
            IKit kit;
            Exception error;

            // TryGetKit reports failure through its return value and the out error instead of
            // throwing.
            Assert.False(KitHelper.TryGetKit(Kit("SAMPLEBASE.xml"), true, out kit, out error));
            Assert.Null(kit);
            Assert.Equal(id, Assert.IsType<DeploymentException>(error).CbpErrorId);
            // A broken description does not stop the directory from publishing other kits.
            Assert.Contains("SAMPLEAPP", new KitsDirectory(_folder).PublishedKits.Select(k => k.ProductId));
        }

        /// <summary>
        /// Without an options value the options are None, and 3 after the end segment gives both
        /// flags. Decoding fails with no segments when the leading separator is missing or the port
        /// is not numeric. It fails with an empty segment list when the options value is not
        /// numeric.
        /// </summary>
        [Theory]
        [InlineData("~P1~srv~8080~kits~", true, DownloaderOptions.None, "kits")]
        [InlineData("~P1~srv~8080~~3~", true, DownloaderOptions.InstallWithStandalone | DownloaderOptions.NoExecution, "")]
        [InlineData("P1~srv~8080~", false, DownloaderOptions.None, null)]
        [InlineData("~P1~srv~port~", false, DownloaderOptions.None, null)]
        [InlineData("~P1~srv~8080~~x~", false, DownloaderOptions.None, "")]
        public void AKitPathDecodesItsSegmentsAndOptions(string encoding, bool decoded, DownloaderOptions expectedOptions, string expectedSegments)
        {
            DownloaderOptions options;
            string productId, host;
            uint port;
            IList<string> segments;

            Assert.Equal(decoded, KitInstallerHelper.TryDecodeKitPath(encoding, '~', out options, out productId, out host, out port, out segments));
            Assert.Equal(expectedOptions, options);
            Assert.Equal(expectedSegments, segments == null ? null : String.Join("/", segments));
        }
    }
}

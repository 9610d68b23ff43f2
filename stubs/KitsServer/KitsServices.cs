// Stand-in for the kits web server's two services (not in the tree): KitsService.svc (SOAP 1.1
// GetKitDescription) and KitsDownloaderService.svc (plain HTTP GET downloads), both computed
// from the kits folder through KitsDirectory, KitHelper and KitConfiguration.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Ixriren.Framework;
using Ixriren.Framework.Deployment;

namespace Ixriren.KitsServer {
    /// <summary>
    /// Answers the requests under the application path; the path before the .svc name is the
    /// application path the kit configuration is resolved with.
    /// </summary>
    class KitsServices {
        const string KITS_SERVICE = "/KitsService.svc";
        const string KITS_DOWNLOADER_SERVICE = "/KitsDownloaderService.svc/";
        const string SOAP_NAMESPACE = "http://schemas.xmlsoap.org/soap/envelope/";
        const string SERVICE_NAMESPACE = "http://tempuri.org/";
        const string KITS_NAMESPACE = "http://schemas.datacontract.org/2004/07/Ixriren.Erp.Services.LegacyHost.Kits";
        const string INSTANCE_NAMESPACE = "http://www.w3.org/2001/XMLSchema-instance";
        const string FAULT_NAMESPACE = "http://www.faults.example/fault";
        const string OCTET_STREAM = "application/octet-stream";

        public KitsServices(KitsServerOptions options) {
            _options = options;
            _kits = new KitsDirectory(options.Folder);
        }

        public void Serve(HttpListenerContext context) {
            var path = context.Request.Url.AbsolutePath;
            int downloader = path.IndexOf(KITS_DOWNLOADER_SERVICE, StringComparison.OrdinalIgnoreCase);
            if(context.Request.HttpMethod == "POST" && path.EndsWith(KITS_SERVICE, StringComparison.OrdinalIgnoreCase))
                ServeKitDescription(context);
            else if(context.Request.HttpMethod == "GET" && downloader >= 0)
                ServeDownload(context, path.Substring(1, downloader), path.Substring(downloader + KITS_DOWNLOADER_SERVICE.Length));
            else
                Send(context.Response, HttpStatusCode.NotFound, "text/plain", Encoding.UTF8.GetBytes("No service at " + path));
        }

        #region KitsService.svc

        void ServeKitDescription(HttpListenerContext context) {
            // Every POST to KitsService.svc is answered as GetKitDescription whatever its
            // SOAPAction header says, unlike a WCF service, which picks the operation from that
            // action and answers an action it does not define with a fault.
            var productId = XDocument.Load(context.Request.InputStream).Descendants(XName.Get("productId", SERVICE_NAMESPACE)).Select(e => e.Value).FirstOrDefault();
            var status = HttpStatusCode.OK;
            byte[] envelope;
            try {
                var products = GetKitDescription(productId);
                envelope = Envelope(w => WriteKitDescription(w, products));
            } catch(Exception e) {
                status = HttpStatusCode.InternalServerError;
                envelope = Envelope(w => WriteFault(w, (e as CbpException)?.CbpErrorId, e.Message));
            }
            Send(context.Response, status, "text/xml; charset=utf-8", envelope);
        }

        /// <summary>
        /// The published kit and every kit it depends on, each once, each after its own
        /// dependencies; an unknown or unpublished kit throws DEP00001.
        /// </summary>
        ProductDescription[] GetKitDescription(string productId) {
            _kits.GetPublishedKitFile(productId);
            var kit = _kits.PublishedKits.First(k => String.Equals(k.ProductId, productId, StringComparison.OrdinalIgnoreCase));
            var kits = new List<IKit>();
            AddWithDependencies(kit, kits, new HashSet<string>());
            return kits.Select(k => new ProductDescription {
                ProductId = k.ProductId,
                Name = k.DisplayName,
                Distribution = k.Distribution,
                MsiId = k.MsiFileName,
                MsiFileName = k.MsiFileName,
                FileSize = k.MsiFileSize,
                ProductCode = k.ProductCode.ToString("B").ToUpperInvariant(),
                UpgradeCode = k.UpgradeCode.ToString("B").ToUpperInvariant(),
                ProductVersion = k.ProductVersion.ToString(),
                Hash = k.MsiFileHash
            }).ToArray();
        }

        static void AddWithDependencies(IKit kit, List<IKit> kits, HashSet<string> seen) {
            if(!seen.Add(kit.ProductId))
                return;
            foreach(var dependency in kit.DependentKits)
                AddWithDependencies(dependency, kits, seen);
            kits.Add(kit);
        }

        static void WriteKitDescription(XmlWriter writer, ProductDescription[] products) {
            writer.WriteStartElement("GetKitDescriptionResponse", SERVICE_NAMESPACE);
            writer.WriteStartElement("GetKitDescriptionResult", SERVICE_NAMESPACE);
            writer.WriteAttributeString("xmlns", "a", null, KITS_NAMESPACE);
            writer.WriteAttributeString("xmlns", "i", null, INSTANCE_NAMESPACE);
            var serializer = new DataContractSerializer(typeof(ProductDescription));
            foreach(var product in products)
                serializer.WriteObject(writer, product);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// A project error is a fault whose code is its id (e.g. DEP00001) in the faults
        /// namespace; any other error is a server fault.
        /// </summary>
        static void WriteFault(XmlWriter writer, string id, string message) {
            writer.WriteStartElement("s", "Fault", SOAP_NAMESPACE);
            writer.WriteStartElement("faultcode");
            if(id != null) {
                writer.WriteAttributeString("xmlns", "a", null, FAULT_NAMESPACE);
                writer.WriteString("a:" + id);
            } else {
                writer.WriteString("s:Server");
            }
            writer.WriteEndElement();
            writer.WriteElementString("faultstring", message);
            writer.WriteEndElement();
        }

        static byte[] Envelope(Action<XmlWriter> writeBody) {
            using(var stream = new MemoryStream()) {
                using(var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), OmitXmlDeclaration = true })) {
                    writer.WriteStartElement("s", "Envelope", SOAP_NAMESPACE);
                    writer.WriteStartElement("s", "Body", SOAP_NAMESPACE);
                    writeBody(writer);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                return stream.ToArray();
            }
        }

        #endregion

        #region KitsDownloaderService.svc

        /// <summary>
        /// An unknown kit, package or file, or a file the server has no setting for, gives 404.
        /// </summary>
        void ServeDownload(HttpListenerContext context, string appPath, string operation) {
            var request = context.Request;
            var productId = request.QueryString["productId"];
            try {
                switch(operation) {
                    case "DownloadKitConfiguration":
                        var configuration = new KitConfiguration(_kits.GetPublishedKitConfigurationFile(productId))
                            .ResolveConfiguration(request.Url.Host, (uint)request.Url.Port, request.IsSecureConnection, appPath);
                        Send(context.Response, HttpStatusCode.OK, OCTET_STREAM, Encoding.UTF8.GetBytes(configuration));
                        break;
                    case "DownloadMsiInstaller":
                        SendFile(context.Response, _kits.GetPublishedKitMsiFile(productId, request.QueryString["msiId"]));
                        break;
                    case "DownloadIxrirenMsiInstaller":
                        SendFile(context.Response, _options.Installer);
                        break;
                    case "DownloadBravaRix":
                        SendFile(context.Response, _options.BravaRix);
                        break;
                    case "BravaRixOptions":
                        if(!_options.Options.HasValue)
                            throw new FileNotFoundException("The server has no downloader options.");
                        Send(context.Response, HttpStatusCode.OK, "text/plain", Encoding.UTF8.GetBytes(((byte)_options.Options.Value).ToString(CultureInfo.InvariantCulture)));
                        break;
                    default:
                        throw new FileNotFoundException("No operation " + operation);
                }
            } catch(Exception e) when(e is DeploymentException || e is InvalidOperationException || e is IOException || e is ArgumentException) {
                Send(context.Response, HttpStatusCode.NotFound, "text/plain", Encoding.UTF8.GetBytes(e.Message));
            }
        }

        static void SendFile(HttpListenerResponse response, string fileName) {
            if(fileName == null)
                throw new FileNotFoundException("The server has no such file.");
            using(var file = File.OpenRead(fileName)) {
                response.ContentType = OCTET_STREAM;
                response.ContentLength64 = file.Length;
                file.CopyTo(response.OutputStream);
            }
        }

        #endregion

        static void Send(HttpListenerResponse response, HttpStatusCode status, string contentType, byte[] body) {
            response.StatusCode = (int)status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        readonly KitsServerOptions _options;
        readonly KitsDirectory _kits;
    }
}

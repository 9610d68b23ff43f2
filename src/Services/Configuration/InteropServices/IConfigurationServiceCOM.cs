/*
 * Exposes the configuration service to COM clients using plain strings only. Clients can register
 * and unregister routing table files, get the whole configuration as XML, and get or set single
 * properties by XPath, raw or evaluated, with or without a default value.
 */
using System.Runtime.InteropServices;

namespace Ixriren.Framework.Services.Configuration.InteropServices
{
    /// <summary>
    /// Vue COM du service de configuration.
    /// </summary>
    [ComVisible(true)]
    public interface IConfigurationServiceCOM
    {
        void RegisterRoutingTable(string file);

        void UnregisterRoutingTable(string file);

        void UnregisterAll();

        bool IsRegistered(string file);

        string GetConfigurationXml();

        string GetProperty(string configurationXPath);

        string GetPropertyOrDefault(string configurationXPath, string defaultValue);

        void SetProperty(string configurationXPath, string value);

        string GetEvaluatedProperty(string configurationXPath);

        string GetEvaluatedPropertyOrDefault(string configurationXPath, string defaultValue);

        string RootConfigPath { get; set; }

        string Evaluate(string value);
    }
}

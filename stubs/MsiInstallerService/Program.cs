// Stand-in for the MSI installer service (the maker's Windows service hosting SignalR 2 on
// localhost:8086, not in the tree): serves the "Installer" and "System" hubs under
// /IxrirenMsiInstallerService/signalr until SIGTERM (a service stop), then sends the "System"
// hub's Shutdown to its clients. Options: /HOST:name (localhost), /PORT:n (8086),
// /STEPDELAY:ms (100, the time of each install step). Writes its process id to
// IxrirenMsiInstallerService.pid in its working folder.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Ixriren.MsiInstaller.Model;
using Mono.Unix;
using Mono.Unix.Native;

namespace Ixriren.StandIns
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string host = MsiInstallerConstants.ServiceDefaultHostName;
            int port = MsiInstallerConstants.ServiceDefaultPort;
            int stepDelay = 100;
            foreach (string arg in args)
            {
                int colon = arg.IndexOf(':');
                string value = arg.Substring(colon + 1);
                switch (arg.Substring(0, colon + 1).ToUpperInvariant())
                {
                    case "/HOST:":
                        host = value;
                        break;
                    case "/PORT:":
                        port = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "/STEPDELAY:":
                        stepDelay = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        Console.Error.WriteLine("Unknown argument: " + arg);
                        return 1;
                }
            }

            LongPollingServer server = null;
            var service = new InstallerService(stepDelay, (hub, method, arguments) => server.Broadcast(hub, method, arguments));
            string prefix = string.Format(CultureInfo.InvariantCulture, MsiInstallerConstants.ServiceAddressFormat, host, port) + "signalr/";
            server = new LongPollingServer(prefix, service.Dispatch);
            server.Start();
            File.WriteAllText("IxrirenMsiInstallerService.pid", Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture));
            Console.WriteLine("Listening on " + prefix);
            UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGTERM), new UnixSignal(Signum.SIGINT) });
            server.Broadcast(MsiInstallerConstants.SystemHubName, "Shutdown");
            server.WaitForDisconnection(MsiInstallerConstants.SystemHubName, TimeSpan.FromSeconds(5));
            // The process exit ends the listener and the requests it holds.
            return 0;
        }
    }
}

// Stand-in for the SignalR 2 self-host of the MSI installer service (ASP.NET SignalR 2 server,
// not served): the long polling transport of the SignalR 2 protocol on an HttpListener, as the
// SignalR 2.4.2 .NET client speaks it (negotiate, connect, start, poll, send, abort, ping);
// hub calls are handed to a dispatcher and hub events broadcast to the subscribed connections.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixriren.StandIns
{
    internal sealed class LongPollingServer
    {
        /// <summary>
        /// How long a poll is held when there is nothing to send.
        /// </summary>
        private static readonly TimeSpan PollHold = TimeSpan.FromSeconds(5);

        private readonly HttpListener _listener = new HttpListener();

        private readonly Func<string, string, JArray, JToken> _dispatch;

        private readonly Dictionary<string, Connection> _connections = new Dictionary<string, Connection>();

        private int _messageId;

        /// <param name="prefix">The address ending with "signalr/".</param>
        /// <param name="dispatch">Runs a hub method (hub, method, arguments) and gives its result.</param>
        public LongPollingServer(string prefix, Func<string, string, JArray, JToken> dispatch)
        {
            _listener.Prefixes.Add(prefix);
            _dispatch = dispatch;
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Sends a hub event to every connection that subscribed to the hub.
        /// </summary>
        public void Broadcast(string hub, string method, params object[] args)
        {
            var message = new JObject { { "H", hub }, { "M", method }, { "A", JArray.FromObject(args) } };
            lock (_connections)
            {
                foreach (Connection connection in _connections.Values.Where(c => c.Hubs.Contains(hub, StringComparer.OrdinalIgnoreCase)))
                {
                    connection.Pending.Add(message);
                }
                Monitor.PulseAll(_connections);
            }
        }

        /// <summary>
        /// Waits until no connection is subscribed to the hub any more, or the timeout ends.
        /// </summary>
        public void WaitForDisconnection(string hub, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            lock (_connections)
            {
                while (_connections.Values.Any(c => c.Hubs.Contains(hub, StringComparer.OrdinalIgnoreCase)) && Wait(end))
                {
                }
            }
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                // A poll is held for seconds: each request gets its own thread.
                new Thread(() => Handle(context)) { IsBackground = true }.Start();
            }
        }

        private void Handle(HttpListenerContext context)
        {
            try
            {
                NameValueCollection query = context.Request.QueryString;
                string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                switch (path.Substring(path.LastIndexOf('/') + 1))
                {
                    case "negotiate":
                        Answer(context, Negotiate(query, path));
                        break;
                    case "connect":
                        // Only long polling is served; the client falls back to it on this 400.
                        if (query["transport"] != "longPolling")
                        {
                            Answer(context, 400, "Only longPolling is supported.");
                            break;
                        }
                        Answer(context, Connect(query));
                        break;
                    case "start":
                        Answer(context, new JObject { { "Response", "started" } });
                        break;
                    case "poll":
                    case "reconnect":
                        Answer(context, Poll(query["connectionToken"]));
                        break;
                    case "send":
                        Answer(context, Send(ReadForm(context.Request)["data"]));
                        break;
                    case "abort":
                        Abort(query["connectionToken"]);
                        Answer(context, new JObject());
                        break;
                    case "ping":
                        Answer(context, new JObject { { "Response", "pong" } });
                        break;
                    default:
                        Answer(context, 404, "Not found.");
                        break;
                }
            }
            catch (Exception e)
            {
                Answer(context, 500, e.Message);
            }
        }

        private static JObject Negotiate(NameValueCollection query, string path)
        {
            // The connection id is the token itself here, and TryWebSockets is always false;
            // ASP.NET SignalR 2 sends a protected connection token distinct from the connection
            // id.
            string token = Guid.NewGuid().ToString();
            return new JObject
            {
                { "Url", path.Substring(0, path.LastIndexOf('/')) },
                { "ConnectionToken", token },
                { "ConnectionId", token },
                { "KeepAliveTimeout", 20.0 },
                { "DisconnectTimeout", 30.0 },
                { "ConnectionTimeout", 110.0 },
                { "TryWebSockets", false },
                { "ProtocolVersion", query["clientProtocol"] },
                { "TransportConnectTimeout", 5.0 },
                { "LongPollDelay", 0.0 },
            };
        }

        private JObject Connect(NameValueCollection query)
        {
            var connection = new Connection
            {
                Hubs = JArray.Parse(query["connectionData"] ?? "[]").Select(h => (string)h["name"] ?? (string)h["Name"]).ToArray(),
            };
            lock (_connections)
            {
                _connections[query["connectionToken"]] = connection;
            }
            return new JObject { { "C", NextMessageId() }, { "S", 1 }, { "M", new JArray() } };
        }

        private JObject Poll(string token)
        {
            var messages = new JArray();
            lock (_connections)
            {
                Connection connection;
                if (!_connections.TryGetValue(token ?? string.Empty, out connection))
                {
                    // An unknown connection (aborted, or from before a restart) is told to disconnect.
                    return new JObject { { "C", NextMessageId() }, { "D", 1 }, { "M", messages } };
                }
                // A poll with nothing to send is held five seconds here; SignalR 2's long polling
                // holds it up to the ConnectionTimeout, 110 seconds by default.
                DateTime end = DateTime.UtcNow + PollHold;
                while (connection.Pending.Count == 0 && _connections.ContainsKey(token) && Wait(end))
                {
                }
                foreach (JObject message in connection.Pending)
                {
                    messages.Add(message);
                }
                connection.Pending.Clear();
            }
            return new JObject { { "C", NextMessageId() }, { "M", messages } };
        }

        private JObject Send(string data)
        {
            JObject invocation = JObject.Parse(data);
            var response = new JObject { { "I", (string)invocation["I"] } };
            try
            {
                JToken result = _dispatch((string)invocation["H"], (string)invocation["M"], (JArray)invocation["A"] ?? new JArray());
                if (result != null)
                {
                    response["R"] = result;
                }
            }
            catch (Exception e)
            {
                // The exception's own message goes to the client; SignalR 2 without detailed
                // errors enabled, its default, sends a generic error message instead.
                response["E"] = e.Message;
            }
            return response;
        }

        private void Abort(string token)
        {
            lock (_connections)
            {
                _connections.Remove(token ?? string.Empty);
                Monitor.PulseAll(_connections);
            }
        }

        /// <summary>
        /// Waits for a change of the connections (the lock held) until end; false once ended.
        /// </summary>
        private bool Wait(DateTime end)
        {
            TimeSpan left = end - DateTime.UtcNow;
            if (left <= TimeSpan.Zero)
            {
                return false;
            }
            Monitor.Wait(_connections, left);
            return true;
        }

        private string NextMessageId()
        {
            return "c-" + Interlocked.Increment(ref _messageId);
        }

        private static NameValueCollection ReadForm(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                return HttpUtility.ParseQueryString(reader.ReadToEnd());
            }
        }

        private static void Answer(HttpListenerContext context, JToken json)
        {
            Answer(context, 200, json.ToString(Formatting.None), "application/json; charset=UTF-8");
        }

        private static void Answer(HttpListenerContext context, int status, string text, string contentType = "text/plain; charset=UTF-8")
        {
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                context.Response.StatusCode = status;
                context.Response.ContentType = contentType;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away (a poll cut by a stop): nothing left to answer.
            }
        }

        private sealed class Connection
        {
            public string[] Hubs;

            public readonly List<JObject> Pending = new List<JObject>();
        }
    }
}

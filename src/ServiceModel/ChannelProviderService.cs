/*
 * Hands out WCF client proxies for a service URI and caches one proxy for each combination of
 * address, credentials and cache category, so that repeated calls reuse the same channel. For each
 * request, a relative path is resolved against the server context's location, and the credentials
 * are read from the context service. A cached channel that has faulted is aborted and replaced. If
 * a cached entry shares the key but was built from other values or for another contract, a fresh
 * proxy is returned and not cached. A proxy comes from a matching named client endpoint in the exe
 * config when there is one, and otherwise from a default binding. Cached channels are published as
 * monitorable attributes and are aborted on release or on stop.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using Ixriren.Framework.ServiceModel;
using Ixriren.Framework.ServiceModel.Channels;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Context;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using ConfigurationUserLevel = System.Configuration.ConfigurationUserLevel;

#endregion

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// The context service is resolved in OnStart, and every lookup reads the server and
    /// credentials contexts from it.
    /// </summary>
    [ServiceDependency(typeof(IContextService))]
    internal class ChannelProviderService : BasicApplicationService, IChannelProviderService
    {
        /// <summary>
        /// Scheme names are compared case-insensitively with the URI scheme in CreateChannel; any
        /// other scheme goes to the plain HTTP branch.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string HTTPS_HEADER = "https";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string NETPIPE_HEADER = "net.pipe";
        /// <summary>
        /// Configuration section path whose endpoint list EndpointExistsInAppConfig searches by
        /// name.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string SERVICEMODEL_CLIENTSECTION = "system.serviceModel/client";
        /// <summary>
        /// Endpoint name patterns are filled with the contract type's simple name; for example, a
        /// contract IFoo reached over https looks for a client endpoint named IFooOnHttps.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string HTTP_ENDPOINT = "{0}OnHttp";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string HTTPS_ENDPOINT = "{0}OnHttps";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string NETPIPE_ENDPOINT = "{0}OnNetPipe";

        /// <summary>
        /// The per-channel names take the cache key, so a channel stored under key 42 is reported
        /// as CachedChannel(42).Uri, CachedChannel(42).Hits and so on.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string MONITORABLE_CACHED_CHANNELS_COUNT = "CachedChannelsCount";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string MONITORABLE_CACHED_CHANNEL_URI = "CachedChannel({0}).Uri";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string MONITORABLE_CACHED_CHANNEL_CREDENTIALS = "CachedChannel({0}).Credentials";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string MONITORABLE_CACHED_CHANNEL_CATEGORY = "CachedChannel({0}).CacheCategory";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Obfuscation")]
        private static readonly string MONITORABLE_CACHED_CHANNEL_HITS = "CachedChannel({0}).Hits";

        /// <summary>
        /// Cache entry: the proxy together with the resolved URI, credentials context and category
        /// it was built from, which IsSameRequest compares against later requests, plus a hit count
        /// for monitoring.
        /// </summary>
        private class ChannelInfo
        {
            internal ICommunicationObject Channel { get; set; }

            internal Uri Uri { get; set; }

            internal ICredentialsContext CredentialsContext { get; set; }

            internal string CacheCategory { get; set; }

            /// <summary>
            /// Set to 1 when the entry is created and incremented each time a later AddOrUpdate
            /// finds the entry already present.
            /// </summary>
            internal long Hits { get; set; }
        }

        /// <summary>
        /// Null until OnStart, so GetChannel and ReleaseChannel work only on a started service.
        /// </summary>
        private IContextService _contextService;
        /// <summary>
        /// Keyed by GetServiceHash; a request shares a channel only when its hash is equal and the
        /// cached entry was built from the same values and client type.
        /// </summary>
        private ConcurrentDictionary<int, ChannelInfo> _channelInfos;

        public ChannelProviderService() : base(ServiceModelLogSourceReference.Instance)
        {
            _channelInfos = new ConcurrentDictionary<int, ChannelInfo>();
            // Sets the process-wide default web proxy to the current user's credentials; any
            // request that carries a proxy credentials context later overwrites this for the whole
            // process.
            WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultCredentials;
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Resolved once and kept for the lifetime of the service.
            _contextService = CurrentHub.GetService<IContextService>();
            // The log source is looked up now: OnStop logs, and a stopping hub refuses lookups.
            _ = Log;
        }

        protected override void OnStop()
        {
            base.OnStop();
            Log.Log(Framework.Diagnostics.LogLevel.Information, base.LogCategory, "Mon message");
            // Every cached channel is aborted rather than closed, so in-flight calls are not
            // waited for. The cache is then emptied, so a restart begins with no channels.
            foreach (var channel in _channelInfos.Values.Select(ci => ci.Channel))
                channel.Abort();
            _channelInfos.Clear();
        }

        /// <summary>
        /// The convenience overloads pass null for the category and for the binding callback; a
        /// null category is simply left out of the cache key.
        /// </summary>
        public TClientChannel GetChannel<TChannel, TClientChannel>(Uri servicePath) where TChannel : class where TClientChannel : ClientBase<TChannel>
        {
            return GetChannel<TChannel, TClientChannel>(servicePath, null, null);
        }

        public TClientChannel GetChannel<TChannel, TClientChannel>(Uri servicePath, string cacheCategory) where TChannel : class where TClientChannel : ClientBase<TChannel>
        {
            return GetChannel<TChannel, TClientChannel>(servicePath, cacheCategory, null);
        }

        public TClientChannel GetChannel<TChannel, TClientChannel>(Uri servicePath, Action<Binding> bindingInitialization) where TChannel : class where TClientChannel : ClientBase<TChannel>
        {
            return GetChannel<TChannel, TClientChannel>(servicePath, null, bindingInitialization);
        }

        /// <summary>
        /// TClientChannel needs public constructors taking (string, string) and (Binding,
        /// EndpointAddress). They are found by reflection: the first is used for a named config
        /// endpoint plus address, the second for a default binding.
        /// </summary>
        public TClientChannel GetChannel<TChannel, TClientChannel>(Uri servicePath, string cacheCategory, Action<Binding> bindingInitialization) where TChannel : class where TClientChannel : ClientBase<TChannel>
        {
            Check.CheckIsNotNull(servicePath, () => Check.ThrowNull("servicePath"));

            // The result is either the cached instance shared with other callers or, when the
            // cached entry does not match, a new uncached proxy.
            return (TClientChannel)GetOrCreateChannelFromContext(servicePath,
                (endpointConfigurationName, remoteAddress) => (ClientBase<TChannel>)GetConstructor<TClientChannel>(typeof(string), typeof(string)).Invoke(new object[] { endpointConfigurationName, remoteAddress }),
                (binding, address) => (ClientBase<TChannel>)GetConstructor<TClientChannel>(typeof(Binding), typeof(EndpointAddress)).Invoke(new object[] { binding, address }),
                cacheCategory, bindingInitialization);
        }

        /// <summary>
        /// Rebuilds the key GetChannel would build from the current contexts. It must therefore run
        /// under the same server context, credentials context and category that were used to obtain
        /// the channel; otherwise no entry matches and nothing happens.
        /// </summary>
        public void ReleaseChannel(Uri servicePath, string cacheCategory)
        {
            Check.CheckIsNotNull(servicePath, () => Check.ThrowNull("servicePath"));

            IServerContext serverContext = null;

            if (!servicePath.IsAbsoluteUri)
                serverContext = _contextService.GetContext<IServerContext>();

            ICredentialsContext credentialsContext = null;

            if (_contextService.HasContext<ICredentialsContext>())
                credentialsContext = _contextService.GetContext<ICredentialsContext>();

            var serviceHash = GetServiceHash(servicePath, cacheCategory, serverContext, credentialsContext);
            ChannelInfo ci = null;

            // Abort drops the channel at once, even with calls in progress; the next GetChannel
            // for the same key creates a fresh one.
            if (_channelInfos.TryRemove(serviceHash, out ci))
                ci.Channel.Abort();
        }

        /// <summary>
        /// Declares one count attribute plus four attributes for each cached channel, taken from a
        /// snapshot; channels added afterwards are not listed until this runs again.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
        protected override void GetMonitorableAttributes(IDictionary<string, Type> monitorableAttributes)
        {
            base.GetMonitorableAttributes(monitorableAttributes);

            monitorableAttributes.Add(MONITORABLE_CACHED_CHANNELS_COUNT, typeof(int));

            // ToArray takes a point-in-time copy, so concurrent adds and removes do not disturb
            // the loop.
            foreach (var channelInfo in _channelInfos.ToArray())
            {
                monitorableAttributes.Add(string.Format(CultureInfo.InvariantCulture, MONITORABLE_CACHED_CHANNEL_URI, channelInfo.Key), typeof(Uri));
                monitorableAttributes.Add(string.Format(CultureInfo.InvariantCulture, MONITORABLE_CACHED_CHANNEL_CREDENTIALS, channelInfo.Key), typeof(string));
                monitorableAttributes.Add(string.Format(CultureInfo.InvariantCulture, MONITORABLE_CACHED_CHANNEL_CATEGORY, channelInfo.Key), typeof(string));
                monitorableAttributes.Add(string.Format(CultureInfo.InvariantCulture, MONITORABLE_CACHED_CHANNEL_HITS, channelInfo.Key), typeof(long));
            }
        }

        /// <summary>
        /// Registers getters under the names declared in GetMonitorableAttributes. The count getter
        /// reads the live dictionary, while the per-channel getters read the ChannelInfo captured
        /// here, so a channel removed later still reports its last values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument is validated through the base call")]
        protected override void OnStartMonitoring(IDictionary<string, Func<object>> monitorableFunc)
        {
            base.OnStartMonitoring(monitorableFunc);

            monitorableFunc.Add(MONITORABLE_CACHED_CHANNELS_COUNT, () => _channelInfos.Count);

            foreach (var channelInfo in _channelInfos.ToArray())
            {
                // Careful with closures!
                var currentKey = channelInfo.Key;
                // The ChannelInfo object itself is captured, rather than being looked up again by
                // key when the getter runs.
                var currentChannelInfo = channelInfo.Value;

                monitorableFunc.Add(string.Format(CultureInfo.InvariantCulture, MONITORABLE_CACHED_CHANNEL_URI, currentKey), () => currentChannelInfo.Uri);
                monitorableFunc.Add(string.Format(CultureInfo.InvariantCulture, MONITORABLE_CACHED_CHANNEL_CREDENTIALS, currentKey), () =>
                {
                    // With no context, or no explicit credential, the channel runs as the process
                    // identity, so that account name is shown.
                    var isWindows = currentChannelInfo.CredentialsContext == null || currentChannelInfo.CredentialsContext.ClientCredential == null;
                    // For example, Basic authentication with a credential for domain D and user U
                    // shows as "Basic : D\U". With no context, the type part is empty and the
                    // current Windows account name follows the colon.
                    return string.Format(CultureInfo.CurrentCulture, "{0} : {1}", currentChannelInfo.CredentialsContext?.AuthenticationType, isWindows
                                                            ? WindowsIdentity.GetCurrent().Name
                                                            : string.Format(CultureInfo.CurrentCulture, @"{0}\{1}", currentChannelInfo.CredentialsContext.ClientCredential.Domain, currentChannelInfo.CredentialsContext.ClientCredential.UserName));
                });
                monitorableFunc.Add(string.Format(CultureInfo.InvariantCulture, MONITORABLE_CACHED_CHANNEL_CATEGORY, currentKey), () => currentChannelInfo.CacheCategory);
                monitorableFunc.Add(string.Format(CultureInfo.InvariantCulture, MONITORABLE_CACHED_CHANNEL_HITS, currentKey), () => currentChannelInfo.Hits);
            }
        }

        /// <summary>
        /// Builds the key, gets or adds the cached entry, replaces it if it has faulted, and then
        /// checks that the entry really matches this request and contract before returning it.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
         Justification = "Channels are stored in the dictionary and closed in the OnStop")]
        private ClientBase<TChannel> GetOrCreateChannelFromContext<TChannel>(Uri servicePath, Func<string, string, ClientBase<TChannel>> createFromConfig, Func<Binding, EndpointAddress, ClientBase<TChannel>> createFromBinding, string cacheCategory, Action<Binding> bindingInitialization) where TChannel : class
        {
            IServerContext serverContext = null;

            // A relative path needs a server context, whose Location is the base the path is
            // combined with.
            if (!servicePath.IsAbsoluteUri)
                serverContext = _contextService.GetContext<IServerContext>();

            ICredentialsContext credentialsContext = null;

            if (_contextService.HasContext<ICredentialsContext>())
                credentialsContext = _contextService.GetContext<ICredentialsContext>();

            // Each call that carries a proxy credentials context replaces the process-wide default
            // proxy credentials, not only those of this channel.
            if (_contextService.HasContext<IProxyCredentialsContext>())
                WebRequest.DefaultWebProxy.Credentials = _contextService.GetContext<IProxyCredentialsContext>().ClientCredential;

            var serviceHash = GetServiceHash(servicePath, cacheCategory, serverContext, credentialsContext);
            ChannelInfo ci = null;

            // Loops until it holds an entry that has not faulted. A faulted entry is aborted and
            // removed, and the next pass creates a new one through the add factory.
            while (ci == null)
            {
                // The add factory runs only when the key is absent; otherwise the update delegate
                // increments Hits and keeps the existing entry.
                ci = _channelInfos.AddOrUpdate(serviceHash, sh =>
                {
                    var uri = servicePath.IsAbsoluteUri ? servicePath : new Uri(serverContext.Location, servicePath);

                    return new ChannelInfo()
                        {
                            Channel = CreateChannel(uri, credentialsContext, createFromConfig, createFromBinding, bindingInitialization),
                            Uri = uri,
                            CredentialsContext = credentialsContext,
                            CacheCategory = cacheCategory,
                            Hits = 1
                        };
                }, (sh, ciDup) =>
                    {
                        ciDup.Hits++;
                        return ciDup;
                    });

                if (ci.Channel.State == CommunicationState.Faulted)
                {
                    ci.Channel.Abort();
                    // TryRemove writes the removed entry back into ci, so ci is set to null
                    // afterwards to keep the loop going.
                    _channelInfos.TryRemove(serviceHash, out ci);

                    ci = null;
                }
            }

            // The URI is resolved again here because the one built inside the add factory is out
            // of scope, and the entry may have been cached earlier.
            var requestUri = servicePath.IsAbsoluteUri ? servicePath : new Uri(serverContext.Location, servicePath);

            // Different requests can produce the same XOR key. In that case, or when the cached
            // proxy was built for another contract, a new proxy is returned and not stored, and
            // the cached one stays in place.
            if (!IsSameRequest(ci, requestUri, credentialsContext, cacheCategory) || !(ci.Channel is ClientBase<TChannel>))
                return CreateChannel(requestUri, credentialsContext, createFromConfig, createFromBinding, bindingInitialization);

            return (ClientBase<TChannel>)ci.Channel;
        }

        /// <summary>
        /// Compares the URI, the category, and each credential field with ==. Because of the
        /// null-conditional access, a missing context on one side matches a context on the other
        /// side whose compared values are all null.
        /// </summary>
        private static bool IsSameRequest(ChannelInfo ci, Uri uri, ICredentialsContext credentialsContext, string cacheCategory)
        {
            var cached = ci.CredentialsContext;
            return ci.Uri == uri && ci.CacheCategory == cacheCategory
                && cached?.ClientCredential == credentialsContext?.ClientCredential
                && cached?.AuthenticationType == credentialsContext?.AuthenticationType
                && cached?.Realm == credentialsContext?.Realm;
        }

        /// <summary>
        /// Returns null when TClientChannel has no public instance constructor with exactly these
        /// parameter types.
        /// </summary>
        private static ConstructorInfo GetConstructor<TClientChannel>(params Type[] types)
        {
            return typeof(TClientChannel).GetConstructor(types);
        }

        /// <summary>
        /// Picks the transport by scheme: https, net.pipe, or otherwise plain HTTP. In each branch,
        /// an exe-config client endpoint named after the contract and transport takes precedence,
        /// with the given URI passed as the remote address. Otherwise a default binding is built.
        /// Fault behavior and credentials are then applied to the proxy.
        /// </summary>
        private static ClientBase<T> CreateChannel<T>(Uri serviceUri, ICredentialsContext credentialsContext, Func<string, string, ClientBase<T>> createFromConfig, Func<Binding, EndpointAddress, ClientBase<T>> createFromBinding, Action<Binding> bindingInitialization)
            where T : class
        {
            ClientBase<T> ch = null;
    
            try
            {
                string endpointName;
    
                if (string.Compare(serviceUri.Scheme, HTTPS_HEADER, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    endpointName = string.Format(CultureInfo.InvariantCulture, HTTPS_ENDPOINT, typeof(T).Name);
    
                    if (EndpointExistsInAppConfig(endpointName))
                        ch = createFromConfig(endpointName, serviceUri.ToString());
                    else
                    {
                        // The realm becomes an empty string when there is no credentials context.
                        ch = createFromBinding(CreateDefaultHttpBinding(true, credentialsContext?.AuthenticationType, credentialsContext != null ? credentialsContext.Realm : string.Empty, bindingInitialization), new EndpointAddress(serviceUri));
                    }
                }
                else if (string.Compare(serviceUri.Scheme, NETPIPE_HEADER, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    endpointName = string.Format(CultureInfo.InvariantCulture, NETPIPE_ENDPOINT, typeof(T).Name);
    
                    if (EndpointExistsInAppConfig(endpointName))
                        ch = createFromConfig(endpointName, serviceUri.ToString());
                    else
                        ch = createFromBinding(CreateDefaultNetPipeBinding(bindingInitialization), new EndpointAddress(serviceUri));
                }
                else
                {
                    // Any scheme other than https and net.pipe, including http, lands here and
                    // gets a binding without https transport security.
                    endpointName = string.Format(CultureInfo.InvariantCulture, HTTP_ENDPOINT, typeof(T).Name);
    
                    if (EndpointExistsInAppConfig(endpointName))
                        ch = createFromConfig(endpointName, serviceUri.ToString());
                    else
                        ch = createFromBinding(CreateDefaultHttpBinding(false, credentialsContext?.AuthenticationType, credentialsContext != null ? credentialsContext.Realm : string.Empty, bindingInitialization), new EndpointAddress(serviceUri));
                }
    
                // Applied to every proxy, whether it was built from config or from a binding,
                // before credentials are set.
                ch.ApplyFaultBehavior();
    
                if (credentialsContext != null)
                {
                    if (credentialsContext.AuthenticationType == AuthenticationType.Basic)
                    {
                        if (credentialsContext.ClientCredential != null)
                        {
                            // Basic sends the domain and user joined by a backslash; for example,
                            // domain D and user U become D\U, and an empty domain leaves a leading
                            // backslash.
                            ch.ClientCredentials.UserName.UserName = credentialsContext.ClientCredential.Domain + @"\" + credentialsContext.ClientCredential.UserName;
                            ch.ClientCredentials.UserName.Password = credentialsContext.ClientCredential.Password;
                        }
                    }
                    else if (credentialsContext.AuthenticationType == AuthenticationType.Ntlm || credentialsContext.AuthenticationType == AuthenticationType.Windows)
                    {
                        var networkCredential = credentialsContext.ClientCredential;
        
        
                        if (networkCredential != null)
                        {
                            // A credential whose user and domain are both empty is not assigned,
                            // so the proxy keeps its default Windows credentials.
                            if (!string.IsNullOrEmpty(networkCredential.UserName) || !string.IsNullOrEmpty(networkCredential.Domain))
                                ch.ClientCredentials.Windows.ClientCredential = credentialsContext.ClientCredential;
                        }
                    }
                }
    
                return ch;
            }
            catch
            {
                // On any failure, a partly built proxy is closed and the original exception is
                // rethrown unchanged.
                if (ch != null)
                    ch.Close();
    
                throw;
            }
        }

        /// <summary>
        /// Opens the exe configuration on every call; an ArgumentException while opening it counts
        /// as no endpoint. Names are matched with case-sensitive string equality.
        /// </summary>
        private static bool EndpointExistsInAppConfig(string endpointName)
        {
            System.Configuration.Configuration cfg;
            
            try
            {
                cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            }
            catch (ArgumentException)
            {
                return false;
            }

            foreach (ChannelEndpointElement ch in ((ClientSection)cfg.GetSection(SERVICEMODEL_CLIENTSECTION)).Endpoints)
            {
                if (ch.Name == endpointName)
                    return true;
            }

            return false;
        }

        private static Binding CreateDefaultHttpBinding(bool httpsEnabled, AuthenticationType? authenticationType, string realm, Action<Binding> bindingInitialization)
        {
            // https gets transport security; every other scheme gets TransportCredentialOnly,
            // which sends credentials over HTTP without transport encryption. Cookies are allowed
            // in both cases.
            var b = new BasicHttpBinding(httpsEnabled ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.TransportCredentialOnly)
                {
                    AllowCookies = true
                };

            // A null authentication type keeps the binding's default client credential type; only
            // Basic also sets the realm.
            if (authenticationType != null)
            {
                if (authenticationType == AuthenticationType.Basic)
                {
                    b.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
                    b.Security.Transport.Realm = realm;
                    b.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                }
                else if (authenticationType == AuthenticationType.Windows)
                {
                    b.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                    b.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                }
                else if (authenticationType == AuthenticationType.Ntlm)
                {
                    b.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;
                    b.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                }
            }

            // The caller's callback runs last, so it can override any setting made above.
            if (bindingInitialization != null)
                bindingInitialization(b);

            return b;
        }

        private static Binding CreateDefaultNetPipeBinding(Action<Binding> bindingInitialization)
        {
            // As with HTTP, the caller's callback runs after the named-pipe binding is built and
            // can change any of its settings.
            var b = CustomBindings.CreateCustomNetPipeBinding();

            if (bindingInitialization != null)
                bindingInitialization(b);

            return b;
        }

        /// <summary>
        /// XORs the hash codes of the path (combined with the server location for a relative path),
        /// the credential, the authentication type, the realm and the category, skipping null
        /// parts. Different inputs can therefore share a key, which is why
        /// GetOrCreateChannelFromContext also checks IsSameRequest.
        /// </summary>
        private static int GetServiceHash(Uri servicePath, string cacheCategory, IServerContext serverContext, ICredentialsContext credentialsContext)
        {
            int serviceHash;

            // For a relative path, the server location's string hash is folded in; for example,
            // the path "svc" under two different servers yields two keys.
            serviceHash = servicePath.IsAbsoluteUri ? servicePath.GetHashCode() : servicePath.GetHashCode() ^ serverContext.Location.ToString().GetHashCode();

            if (credentialsContext != null)
            {
                if (credentialsContext.ClientCredential != null)
                    serviceHash ^= credentialsContext.ClientCredential.GetHashCode();

                if (credentialsContext.AuthenticationType != null)
                    serviceHash ^= credentialsContext.AuthenticationType.GetHashCode();

                if (credentialsContext.Realm != null)
                    serviceHash ^= credentialsContext.Realm.GetHashCode();
            }

            if (cacheCategory != null)
                serviceHash ^= cacheCategory.GetHashCode();

            return serviceHash;
        }
    }
}

/*
 * Resolves typed context objects for the WCF operation currently running on an IHubServiceHost,
 * and attaches itself to the OperationContext as an extension. Current finds or creates the single
 * instance for the operation, and that instance holds the hub and a per-type cache. GetContext
 * first reads the context from the incoming headers: an XML-serialized HTTP header for non-SOAP
 * messages, or a SOAP header read with DataContractSerializer. If no header is found, it falls
 * back to a HubOperationContextProviderAttribute on the service type. That attribute builds the
 * context by passing one operation parameter, read from the query string or the SOAP body, to a
 * static non-public InitializeContext method of the service. HasContext answers the same question
 * without deserializing anything or touching the cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using System.Xml.Serialization;
using Ixriren.Framework.Reflection;
using Ixriren.Framework.Services;
using Ixriren.Framework.Security.Principal;
using System.Xml.XPath;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Définit le context d'une transaction WCF.
    /// </summary>
    public class HubOperationContext : IExtension<OperationContext>
    {
        /// <summary>
        /// Name of the static non-public method that CheckInitializeContext looks up on the service
        /// type to build a context from a parameter.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string INITIALIZECONTEXT = "InitializeContext";

        /// <summary>
        /// Local name of the SOAP body element; GetContextFromProvider moves to it before it
        /// searches for the parameter element.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string SOAP_BODY = "Body";

        /// <summary>
        /// Namespace returned by GetWcfServiceNamespace when the contract's
        /// ServiceContractAttribute gives none, matching WCF's own default.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string DEFAULTNAMESPACE = "http://tempuri.org/";

        /// <summary>
        /// Static, so a single lock covers creation of the InitializeContext delegate, which is
        /// stored on attribute objects rather than on this instance.
        /// </summary>
        private static object _initializeContextLock = new object();

        private OperationContext _operationContext;

        private IHub _hub;

        /// <summary>
        /// Keyed by the requested context type; a null result is stored as well, so a context that
        /// could not be found is not searched for again within the same operation.
        /// </summary>
        private IDictionary<Type, object> _contextCache;

        /// <summary>
        /// Private: instances come only from Current. It throws when the host is not an
        /// IHubServiceHost or has no hub, so a context never exists without a hub.
        /// </summary>
        private HubOperationContext(OperationContext owner)
        {
            Check.CheckIsNotNull(owner, () =>
            {
                Check.ThrowNull("owner");
            });

            //Contrôles
            IHubServiceHost hubServiceHost = owner.Host as IHubServiceHost;

            if (hubServiceHost == null)
            {
                // The host type is passed for the error message, or null when the operation has no
                // host at all.
                throw ServiceModelException.Create_InvalidHost(owner.Host != null ? owner.Host.GetType() : null);
            }

            if (hubServiceHost.CurrentHub == null)
            {
                throw ServiceModelException.Create_NullHub();
            }

            _operationContext = owner;
            _hub = hubServiceHost.CurrentHub;
            _contextCache = new Dictionary<Type, object>();

            // Registration makes later Current calls in the same operation find this instance and
            // share its cache instead of building a new one.
            if (_operationContext.Extensions.Find<HubOperationContext>() == null)
            {
                _operationContext.Extensions.Add(this);
            }

        }

        /// <summary>
        /// Hub actuel.
        /// </summary>
        public IHub Hub
        {
            get { return _hub; }
        }

        /// <summary>
        /// Retourne le <see cref="HubOperationContext" /> actuel.
        /// </summary>
        public static HubOperationContext Current
        {
            get
            {
                // Outside a WCF operation there is no context, so callers get null rather than an
                // exception.
                if (OperationContext.Current == null)
                {
                    return null;
                }

                //Le contexte est forcément déjà créé car il vient d'un POST Header et le Hub est initialisé au début du traitement
                var context = OperationContext.Current.Extensions.Find<HubOperationContext>();

                // Created on first access; the constructor adds it to the extensions, so only the
                // first call in an operation pays for the host checks.
                if (context == null)
                {
                    //Toujours en mode HTTP, mais le contexte est définit dans le service de la méthode appelée
                    context = new HubOperationContext(OperationContext.Current);
                }

                return context;
            }
        }

        /// <summary>
        /// Retourne le <see cref="OperationContext" />.
        /// </summary>
        internal OperationContext OperationContext
        {
            get { return _operationContext; }
        }

        /// <summary>
        /// Retrouve le <typeparamref name="TContext"/> si trouvé dans le contexte actuel.
        /// </summary>
        /// <typeparam name="TContext">Context type à retrouver.</typeparam>
        /// <returns>Le Hub actuel.</returns>
        /// <exception cref="ServiceModelException">Si aucun <typeparamref name="TContext"/> n'est trouvé dans le contexte actuel.</exception>
        public TContext GetContext<TContext>()
        {
            // Resolution and caching happen in the non-generic overload; repeated calls for the
            // same type return the cached object.
            return (TContext)GetContext(typeof(TContext));
        }

        /// <summary>
        /// Retourne <c>true</c> si un <typeparamref name="TContext"/> est trouvé dans le contexte actuel.
        /// </summary>
        /// <typeparam name="TContext">Context type à retrouver.</typeparam>
        /// <returns><c>true</c> si un <typeparamref name="TContext"/> est trouvé dans le contexte actuel, <c>false</c> sinon.</returns>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Simplification d'écriture")]
        public bool HasContext<TContext>()
        {
            // Presence check only; it deserializes nothing and does not fill the cache.
            return HasContext(typeof(TContext));
        }

        /// <summary>Synchronize funcetion not used.</summary>
        /// <param name="owner">Context owner, unused in this case.</param>
        public void Attach(OperationContext owner)
        {
        }

        /// <summary>Synchronize funcetion not used.</summary>
        /// <param name="owner">Context owner, unused in this case.</param>
        public void Detach(OperationContext owner)
        {
            // After detaching, Hub returns null for anyone still holding this instance.
            _hub = null;
        }

        internal bool HasContext(Type contextType)
        {
            // A provider attribute counts as presence without looking at the request, so this can
            // return true even when the provider would later find no parameter.
            var hubOperationContextProviderAttributes = _operationContext.Host.Description.ServiceType.Attributes<HubOperationContextProviderAttribute>(true)
                                                                   .Where(hocpa => hocpa.HubOperationContextType.Equals(contextType))
                                                                   .ToArray();
            if (hubOperationContextProviderAttributes.Length > 1)
            {
                // Two attributes mapping the same context type are rejected here and in
                // GetContext, because it would be unclear which one to use.
                throw ServiceModelException.Create_MultipleContextProvider(_operationContext.Host.Description.ServiceType, contextType);
            }

            if (hubOperationContextProviderAttributes.Length == 1)
            {
                return true;
            }

            // MessageVersion.None marks a non-SOAP (plain HTTP) message. Its context travels in
            // the header named by the prefix plus the type name, e.g. "X-Ixriren-UserContext".
            if (_operationContext.IncomingMessageVersion == MessageVersion.None)
            {
                //HTTP
                return ((HttpRequestMessageProperty)_operationContext.IncomingMessageProperties[HttpRequestMessageProperty.Name]).Headers[Constants.IxrirenHttpHeaderPrefix + contextType.Name] != null;
            }
            else
            {
                //SOAP
                return _operationContext.IncomingMessageHeaders.FindHeader(contextType.Name, GetNamespace(contextType)) != -1;
            }
        }

        private object GetContext(Type contextType)
        {
            object retour;
            // Lookup order is request headers first and provider attribute second; the provider is
            // only consulted when no header carries the context.
            if (!_contextCache.TryGetValue(contextType, out retour))
            {
                retour = GetContextFromHeaders(contextType);

                if (retour == null)
                {
                    var hubOperationContextProviderAttributes = _operationContext.Host.Description.ServiceType.Attributes<HubOperationContextProviderAttribute>(true).Where(hocpa => hocpa.HubOperationContextType.Equals(contextType)).ToArray();

                    if (hubOperationContextProviderAttributes.Length > 1)
                    {
                        throw ServiceModelException.Create_MultipleContextProvider(_operationContext.Host.Description.ServiceType, contextType);
                    }

                    if (hubOperationContextProviderAttributes.Length == 1)
                    {
                        // The endpoint is located by the request's target address so that its
                        // contract type, and with it the parameter's XML namespace, can be found.
                        var localAddress = GetEndpointFromUri(_operationContext);
                        var serviceEndpoint = _operationContext.Host.Description.Endpoints.Find(localAddress);
                        if (serviceEndpoint == null)
                        {
                            throw ServiceModelException.Create_ServiceEndpointNotFound(localAddress.ToString());
                        }

                        Type contractType = serviceEndpoint.Contract.ContractType;

                        retour = GetContextFromProvider(hubOperationContextProviderAttributes[0], contractType);
                    }
                }

                // Stored even when still null, see the cache field.
                _contextCache[contextType] = retour;
            }

            return retour;
        }

        /// <summary>
        /// Gets the EndpointAddress to the Uri.
        /// </summary>
        /// <param name="context">ServiceOperationContext.</param>
        private static Uri GetEndpointFromUri(OperationContext context)
        {
            // Uses the To header unless it carries a query string. For a To such as .../Get?id=1,
            // the dispatcher's configured endpoint address is returned instead, so that
            // Endpoints.Find can match it.
            Uri localAddress = context.IncomingMessageHeaders.To;

            if (localAddress != null && !string.IsNullOrWhiteSpace(localAddress.Query))
            {
                return context.EndpointDispatcher.EndpointAddress.Uri;
            }

            return localAddress;
        }

        /// <summary>
        /// Check if the context is from a WebHttpBinding
        /// </summary>
        /// <returns>"True" is the context is from a WebHttpBinding.</returns>
        private static bool IsWebContext(OperationContext context)
        {
            // Behaviors are matched by exact full type name, so a behavior type derived from
            // WebHttpBehavior is not recognised as web.
            var epUri = context.EndpointDispatcher.EndpointAddress.Uri;
            var serviceEndpoint = context.Host.Description.Endpoints.Find(epUri);
            if (serviceEndpoint != null)
            {
                if (serviceEndpoint.Behaviors.Any(x => x.GetType().FullName == "System.ServiceModel.Description.WebHttpBehavior"))
                {
                    return true;
                }
            }

            return false;
        }

        private object GetContextFromProvider(HubOperationContextProviderAttribute attribute, Type contractType)
        {
            // Makes sure the attribute holds its InitializeContext delegate before either branch
            // invokes it.
            CheckInitializeContext(attribute);
            MessageDescription messageDescription = GetCurrentMessageDescription();
            string ns = GetWcfServiceNamespace(contractType); // Namespace WCF du contrat de service. Utilisé pour reconnaître l'élément.
            // Single throws if the operation body has no part, or more than one part, of the
            // attribute's parameter type.
            string parameterName = messageDescription.Body.Parts.Where(mpd => mpd.Type == attribute.ParameterType).Select(mpd => mpd.Name).Single();
            if (IsWebContext(_operationContext))
            { 
                 // Contexte récupéré .GET !
                HttpRequestMessageProperty request = _operationContext.RequestContext.RequestMessage.Properties["httpRequest"] as HttpRequestMessageProperty;
                if (request != null)
                { 
                    // Permet de récupérer le paramètre si c'est HTTP Get (par exemple : /Get?id=1)
                    string paramWanted = request.QueryString.Split('&').Where(x => x.StartsWith(parameterName + "=", StringComparison.OrdinalIgnoreCase)) // On cherche la ou les chaîne(s) commençant par le paramètre qu'on veut récupérer
                                             .FirstOrDefault();                                                                                        // On ne récupère que la première chaîne trouvée
                    if (paramWanted != null)
                    {
                        // The text after the first '=' is kept, so "id=a=b" yields "a=b".
                        string id = paramWanted.Split(new[] { '=' }, 2).LastOrDefault(); // Si une chaîne commençant par le paramètre voulu est trouvée, on la sépare à l'égalité et on récupère la dernière partie
                        // Converts the raw text to the parameter type with invariant culture, e.g.
                        // "1" becomes int 1 when ParameterType is int.
                        object typedId = System.ComponentModel.TypeDescriptor.GetConverter(attribute.ParameterType).ConvertFromInvariantString(id);
                        // DynamicInvoke wraps any exception thrown by InitializeContext in a
                        // TargetInvocationException.
                        return attribute.InitializeContext.DynamicInvoke(new object[] { typedId });
                    }
                }
            }

            // Reached for non-web endpoints, or when the query string lacks the parameter; the
            // whole request message is reparsed as XML from its string form.
            XmlDocument soapMessageDocument = new XmlDocument();
            soapMessageDocument.LoadXml(_operationContext.RequestContext.RequestMessage.ToString());

            var iterator = soapMessageDocument.CreateNavigator();

            // The root element is the envelope, so its namespace is the SOAP namespace used to
            // find Body.
            string defaultNamespace = soapMessageDocument.FirstChild.NamespaceURI;

            // MoveToFollowing walks in document order, so the first element after Body with the
            // parameter name in the contract namespace is taken.
            if (iterator.MoveToFollowing(SOAP_BODY, defaultNamespace) && iterator.MoveToFollowing(parameterName, ns))
            {
                var xmlReader = iterator.ReadSubtree();

                var dataContractSerializer = new DataContractSerializer(attribute.ParameterType);
                // verifyObjectName is false because the element is named after the operation
                // parameter, not after the data contract.
                var filter = dataContractSerializer.ReadObject(xmlReader, false);
                return attribute.InitializeContext.DynamicInvoke(new object[] { filter });
            }

            // Null here is cached by GetContext like any other result.
            return null;
        }
        
        private void CheckInitializeContext(HubOperationContextProviderAttribute attribute)
        {
            // Double-checked: the unlocked test avoids locking once the delegate exists, and the
            // locked test stops two threads from both building it.
            if (attribute.InitializeContext == null)
            {
                lock (_initializeContextLock)
                {
                    if (attribute.InitializeContext == null)
                    {
                        // Candidates must be static, non-public, named InitializeContext, take
                        // exactly one ParameterType argument and return exactly
                        // HubOperationContextType; SingleOrDefault throws if several match.
                        var methodInfo = _operationContext.Host.Description.ServiceType.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                                                                     .Where(mi => mi.Name == INITIALIZECONTEXT)
                                                                     .Where(mi => mi.GetParameters().Length == 1 && mi.GetParameters()[0].ParameterType == attribute.ParameterType)
                                                                     .Where(mi => mi.ReturnType == attribute.HubOperationContextType)
                                                                     .SingleOrDefault();

                        if (methodInfo == null)
                        {
                            throw ServiceModelException.Create_InitializeContextNotFound(_operationContext.Host.Description.ServiceType, attribute.HubOperationContextType, attribute.ParameterType);
                        }

                        // For example, ParameterType int and a context type UserContext give
                        // Func<int, UserContext>, which matches the filtered method exactly, so
                        // CreateDelegate can bind it.
                        Type delegateType = typeof(Func<,>).MakeGenericType(attribute.ParameterType, attribute.HubOperationContextType);
                        attribute.InitializeContext = Delegate.CreateDelegate(delegateType, methodInfo);
                    }
                }
            }
        }

        private MessageDescription GetCurrentMessageDescription()
        {
            // The endpoint here is found by the channel's local address, not by the To header used
            // in GetContext.
            ServiceEndpoint serviceEndpoint = _operationContext.Host.Description.Endpoints.Find(_operationContext.Channel.LocalAddress.Uri);

            string action = _operationContext.IncomingMessageHeaders.Action;

            // A null Action means a non-SOAP request. The operation name then comes from the
            // HttpOperationName incoming property, the same text as
            // Constants.HttpOperationNamePropertyName.
            if (action == null)
            {
                // HTTP !
                // Action = null (car Action n'existe qu'en cas de requête SOAP !)
                // Donc on cherche le nom de l'opération par la méthode HTTP !
                action = (string)_operationContext.IncomingMessageProperties["HttpOperationName"];
                // The suffix match keeps the request message only: for operation "Get", an action
                // ending in "/Get" matches, while the reply action ending in "GetResponse" does
                // not.
                return serviceEndpoint.Contract.Operations.Find(action).Messages.Where(md => md.Action.EndsWith(action, StringComparison.OrdinalIgnoreCase)).Single();
            }

            // For SOAP, the Action header gives the dispatch operation's name, and that
            // operation's message with the same action is the request description.
            DispatchOperation dispatchOperation = _operationContext.EndpointDispatcher.DispatchRuntime.Operations.Where(o => o.Action == action).Single();

            return serviceEndpoint.Contract.Operations.Find(dispatchOperation.Name).Messages.Where(md => md.Action == action).Single();
        }

        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "L'appel à ToLowerInvariant est volontaire.")]
        private object GetContextFromHeaders(Type contextType)
        {
            if (_operationContext.IncomingMessageVersion == MessageVersion.None)
            {
                //HTTP
                var headers = (_operationContext.IncomingMessageProperties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty).Headers;
                // Tries the exact name, then its lower-case form, e.g. "X-Ixriren-UserContext" and
                // then "x-ixriren-usercontext".
                string headerValue = headers[Constants.IxrirenHttpHeaderPrefix + contextType.Name] ?? //Client typé
                                     headers[(Constants.IxrirenHttpHeaderPrefix + contextType.Name).ToLowerInvariant()];  //Client généré (java)

                // An empty header value counts as absent and falls through to null.
                if (!string.IsNullOrEmpty(headerValue))
                {
                    using (var stringReader = new StringReader(headerValue))
                    {
                        // HTTP headers carry XmlSerializer XML, whereas SOAP headers are read with
                        // DataContractSerializer, so a context type must suit both serializers to
                        // travel over both.
                        XmlSerializer serializer = new XmlSerializer(contextType);
                        return serializer.Deserialize(stringReader);
                    }
                }
            }
            else
            {
                //SOAP
                string ns = GetNamespace(contextType);
                int headerIndex = _operationContext.IncomingMessageHeaders.FindHeader(contextType.Name, ns);
                if (headerIndex != -1)
                {
                    using (var contextReader = _operationContext.IncomingMessageHeaders.GetReaderAtHeader(headerIndex))
                    {
                        // The root name and namespace given to the serializer match the header
                        // lookup, so the header element itself is read as the object.
                        var dataContractSerializer = new DataContractSerializer(contextType, contextType.Name, ns);
                        return dataContractSerializer.ReadObject(contextReader);
                    }
                }
            }

            return null;
        }

        internal static string GetNamespace(Type type)
        {
            // Uses the DataContractAttribute namespace declared directly on the type, ignoring
            // empty values; a type without one uses the default namespace, which clients must then
            // also use.
            return type.Attributes<DataContractAttribute>(false)
                .Select(dc => dc.Namespace)
                .Where(n => !string.IsNullOrEmpty(n))
                .SingleOrDefault() ?? "http://www.ixriren.example";
        }

        private static string GetWcfServiceNamespace(Type serviceType)
        {
            // Reads the ServiceContractAttribute declared directly on the contract type; an empty
            // or missing namespace gives the default one.
            var ns = serviceType.Attributes<ServiceContractAttribute>(false)
                .Select(sc => sc.Namespace)
                .SingleOrDefault();

            return string.IsNullOrEmpty(ns) ? DEFAULTNAMESPACE : ns;
        }
    }
}

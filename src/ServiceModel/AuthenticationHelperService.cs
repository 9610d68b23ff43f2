/*
 * Runs a WCF call and, when it fails with an HTTP 401 or 407 or an inner
 * InvalidCredentialException, finds the scheme the server or proxy asked for, then either switches
 * the credentials context to that scheme or asks the optional updater service for new credentials,
 * and runs the call again. ExceptionToReason sorts the caught exception, using
 * ParseAuthenticateHeader to read the challenge, and ProcessAuthentication decides whether to
 * retry. A 403 or 502 response becomes an access-denied exception instead. Each retry goes back
 * through HandleAuthentication, so a retried call that fails again is handled in the same way.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Security.Authentication;
using System.ServiceModel;
using System.ServiceModel.Security;
using Ixriren.Framework.Diagnostics;
using Ixriren.Framework.Services;
using Ixriren.Framework.Services.Context;

namespace Ixriren.Framework.ServiceModel
{
    [ServiceDependency(typeof(IContextService))]
    [ServiceDependency(typeof(ICredentialsUpdaterService))]
    internal class AuthenticationHelperService : BasicApplicationService, IAuthenticationHelperService
    {
        /// <summary>
        /// Must have run before any HandleAuthentication call, because ProcessAuthentication reads
        /// _contextService. The updater is fetched only when it is registered, so it may stay null;
        /// the four wrapper methods below then do nothing or report that no credentials were
        /// obtained.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            _contextService = CurrentHub.GetService<IContextService>();
            if (CurrentHub.ServiceExists<ICredentialsUpdaterService>())
            {
                _credentialsUpdaterService = CurrentHub.GetService<ICredentialsUpdaterService>();
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string AUTHENTICATE_HEADER = "WWW-Authenticate";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string PROXY_AUTHENTICATE_HEADER = "Proxy-Authenticate";
        /// <summary>
        /// The opening quote is part of the match, so the realm text starts right after it.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string BASIC = "Basic realm=\"";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string NEGOTIATE = "Negotiate";
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string NTLM = "NTLM";

        /// <summary>
        /// Sorts a caught exception into a reason; only the two authentication reasons can lead to
        /// a retry, and the others are rethrown as security or original exceptions.
        /// </summary>
        private enum ExceptionReason
        {
            AuthenticationFailed,
            AuthorizationFailed,
            ProxyAuthenticationFailed,
            ProxyAuthorizationFailed,
            Other
        }

        private IContextService _contextService;
        private ICredentialsUpdaterService _credentialsUpdaterService;

        public AuthenticationHelperService() : base(ServiceModelLogSourceReference.Instance) { }

        #region IAuthenticationHelperService Members

        /// <summary>
        /// The result is captured in a closure; after one or more retries it holds the value from
        /// the call that finally succeeded.
        /// </summary>
        public T HandleAuthentication<T>(Func<T> wcfFunction)
        {
            Check.CheckIsNotNull(wcfFunction, () => Check.ThrowNull("wcfFunction"));

            T result = default(T);
            HandleAuthentication(() => { result = wcfFunction(); });
            return result;
        }

        public void HandleAuthentication(Action wcfAction)
        {
            Check.CheckIsNotNull(wcfAction, () => Check.ThrowNull("wcfAction"));

            // Only these four WCF exception types are examined, and the WebException that Mono's
            // WCF throws unwrapped for an HTTP 401/403/407; any other exception propagates
            // unchanged.
            ExceptionHelper.TryCatch<EndpointNotFoundException, MessageSecurityException, SecurityAccessDeniedException, SecurityNegotiationException, WebException>(wcfAction.Invoke, exception =>
            {
                string realm = null;
                AuthenticationType? serverAuthenticationType = null;
                Uri serverUri = null;
                switch (ExceptionToReason(exception, out serverAuthenticationType, out realm, out serverUri))
                {
                    case ExceptionReason.AuthenticationFailed:
                        // Returning here drops the original exception, because
                        // ProcessAuthentication has already retried the call and that retry
                        // completed.
                        if (ProcessAuthentication<ICredentialsContext, CredentialsContext>(serverAuthenticationType, realm, serverUri, wcfAction, CredentialsUpdated, UpdateCredentials))
                        {
                            return;
                        }
                        // Reached when the challenge named no known scheme or no new credentials
                        // were obtained.
                        throw ServiceModelSecurityException.Create_AuthenticationRequired(exception);
                    case ExceptionReason.AuthorizationFailed:
                        throw ServiceModelSecurityException.Create_AccessDenied(exception);
                    case ExceptionReason.ProxyAuthenticationFailed:
                        if (ProcessAuthentication<IProxyCredentialsContext, ProxyCredentialsContext>(serverAuthenticationType, realm, serverUri, wcfAction, ProxyCredentialsUpdated, UpdateProxyCredentials))
                        {
                            return;
                        }
                        throw ServiceModelSecurityException.Create_ProxyAuthenticationRequired(exception);
                    case ExceptionReason.ProxyAuthorizationFailed:
                        throw ServiceModelSecurityException.Create_ProxyAccessDenied(exception);
                    default:
                        throw exception;
                }
            });
        }

        #endregion

        /// <summary>
        /// Shared by the server and proxy paths through the two context type parameters and the two
        /// delegates. It returns false at once when the challenge named no recognized scheme. If
        /// the stored context uses a different scheme, and either holds an explicit credential or
        /// the new scheme is Windows or NTLM, the context is replaced with the new scheme and
        /// realm, and the call is retried. For example, a Basic context with a credential that is
        /// answered with "Negotiate" becomes Windows. Otherwise the updater is asked for
        /// credentials, and the call is retried only if it returns true.
        /// </summary>
        private bool ProcessAuthentication<TICredentialsContext, TCredentialsContext>(AuthenticationType? serverAuthenticationType, string realm, Uri serverUri, Action wcfAction,
            Action<Uri> credentialsUpdatedAction, Func<Uri, bool> updateCredentialsFunction)
            where TICredentialsContext : class, ICredentialsContext
            where TCredentialsContext : CredentialsContext, TICredentialsContext, new()
        {
            if (serverAuthenticationType.HasValue)
            {
                var currentCredentials = _contextService.HasContext<TICredentialsContext>() ? _contextService.GetContext<TICredentialsContext>() : null;
                // The Windows default has no effect on the test below, which also requires a
                // context; with no stored context, control always moves on to the updater.
                var currentAuthType = (currentCredentials != null) ? currentCredentials.AuthenticationType : AuthenticationType.Windows;
                if ((currentCredentials != null)
                    && (currentAuthType != serverAuthenticationType)
                    && ((currentCredentials.ClientCredential != null)
                        || ((serverAuthenticationType == AuthenticationType.Windows)
                            || (serverAuthenticationType == AuthenticationType.Ntlm))))
                {
                    // A new context object replaces the stored one rather than changing it; it
                    // keeps the same credential with the new scheme and realm.
                    _contextService.SetContext<TICredentialsContext>(new TCredentialsContext
                                                                {
                                                                    ClientCredential = currentCredentials.ClientCredential,
                                                                    AuthenticationType = serverAuthenticationType,
                                                                    Realm = realm
                                                                });
                    // The location from IServerContext takes precedence over the URI in the
                    // response, which can be null for the InvalidCredentialException case.
                    credentialsUpdatedAction(_contextService.HasContext<IServerContext>() ? _contextService.GetContext<IServerContext>().Location : serverUri);
                    HandleAuthentication(wcfAction);
                    return true;
                }

                if (updateCredentialsFunction(_contextService.HasContext<IServerContext>() ? _contextService.GetContext<IServerContext>().Location : serverUri))
                {
                    HandleAuthentication(wcfAction);
                    return true;
                }
            }

            return false;
        }

        private void CredentialsUpdated(Uri resourceUri)
        {
            if (_credentialsUpdaterService != null)
            {
                _credentialsUpdaterService.CredentialsUpdated(resourceUri);
            }
        }

        private void ProxyCredentialsUpdated(Uri resourceUri)
        {
            if (_credentialsUpdaterService != null)
            {
                _credentialsUpdaterService.ProxyCredentialsUpdated(resourceUri);
            }
        }

        private bool UpdateCredentials(Uri resourceUri)
        {
            return _credentialsUpdaterService != null && _credentialsUpdaterService.UpdateCredentials(resourceUri);
        }

        private bool UpdateProxyCredentials(Uri resourceUri)
        {
            return _credentialsUpdaterService != null && _credentialsUpdaterService.UpdateProxyCredentials(resourceUri);
        }

        /// <summary>
        /// Out values stay null unless a 401 or 407 is parsed; the InvalidCredentialException case
        /// sets only the scheme.
        /// </summary>
        private static ExceptionReason ExceptionToReason(Exception exception, out AuthenticationType? serverAuthenticationType, out string realm, out Uri serverUri)
        {
            serverAuthenticationType = null;
            realm = null;
            serverUri = null;

            // HTTP status details are only available when the inner exception (under Mono, the
            // exception itself) is a WebException carrying an HttpWebResponse.
            WebException webException = exception.InnerException as WebException ?? exception as WebException;
            if (webException != null)
            {
                HttpWebResponse webResponse = webException.Response as HttpWebResponse;
                if (webResponse != null)
                {
                    // Any status other than these four falls through to Other, as does a
                    // WebException that carries no HttpWebResponse.
                    switch (webResponse.StatusCode)
                    {
                        case HttpStatusCode.Unauthorized:
                            // For example, a header of Basic realm="files" gives Basic with realm
                            // "files".
                            serverAuthenticationType = ParseAuthenticateHeader(webResponse.Headers[AUTHENTICATE_HEADER], out realm);
                            serverUri = webResponse.ResponseUri;
                            return ExceptionReason.AuthenticationFailed;
                        case HttpStatusCode.ProxyAuthenticationRequired:
                            serverAuthenticationType = ParseAuthenticateHeader(webResponse.Headers[PROXY_AUTHENTICATE_HEADER], out realm);
                            serverUri = webResponse.ResponseUri;
                            return ExceptionReason.ProxyAuthenticationFailed;
                        case HttpStatusCode.Forbidden:
                            return ExceptionReason.AuthorizationFailed;
                        // A 502 from the proxy is treated as the proxy refusing access, not as a
                        // challenge to answer.
                        case HttpStatusCode.BadGateway:
                            return ExceptionReason.ProxyAuthorizationFailed;
                    }
                }
            }
            else if (exception.InnerException is InvalidCredentialException)
            {
                // No challenge header exists here, so Windows is assumed and the realm stays null.
                serverAuthenticationType = AuthenticationType.Windows;
                return ExceptionReason.AuthenticationFailed;
            }
            else if (exception is SecurityAccessDeniedException)
            {
                // Reached only when neither the exception nor its inner exception is a
                // WebException.
                return ExceptionReason.AuthorizationFailed;
            }

            return ExceptionReason.Other;
        }

        /// <summary>
        /// Checks are case-insensitive substring searches in a fixed order: Basic, then Negotiate,
        /// then NTLM. A header that contains both "Negotiate" and "NTLM" therefore gives Windows. A
        /// null or empty header, or one with none of these schemes, gives null, which stops any
        /// retry.
        /// </summary>
        private static AuthenticationType? ParseAuthenticateHeader(string authenticateHeader, out string realm)
        {
            realm = null;
            if (!String.IsNullOrEmpty(authenticateHeader))
            {
                int indexOfBasic = authenticateHeader.IndexOf(BASIC, StringComparison.OrdinalIgnoreCase);
                if (indexOfBasic != -1)
                {
                    // Takes characters up to the next quote; if no closing quote follows, the
                    // realm runs to the end of the header.
                    realm = new string(authenticateHeader.Substring(indexOfBasic + BASIC.Length).TakeWhile(c => c != '"').ToArray());
                    return AuthenticationType.Basic;
                }
                if (authenticateHeader.IndexOf(NEGOTIATE, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    return AuthenticationType.Windows;
                }
                if (authenticateHeader.IndexOf(NTLM, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    return AuthenticationType.Ntlm;
                }
            }

            return null;
        }
    }
}

/*
 * Wraps the current HubOperationContext and registers itself as an extension of the WCF
 * OperationContext. This lets Current return the same wrapper for the rest of an operation. Hub,
 * GetContext and HasContext delegate to the wrapped hub context. Current is null whenever no hub
 * operation context exists.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using Ixriren.Framework.Services;

namespace Ixriren.Framework.ServiceModel
{
    [Obsolete("La classe a été renommée en HubOperationContext.")]
    public class CbpOperationContext : IExtension<OperationContext>
    {
        private HubOperationContext _hubOperationContext;

        private CbpOperationContext(HubOperationContext hubOperationContext)
        {
            _hubOperationContext = hubOperationContext;
            // Guards against adding a second wrapper to the same operation's extensions.
            if (_hubOperationContext.OperationContext.Extensions.Find<CbpOperationContext>() == null)
            {
                _hubOperationContext.OperationContext.Extensions.Add(this);
            }
        }

        public IHub Hub
        {
            get
            {
                return _hubOperationContext.Hub;
            }
        }

        public static CbpOperationContext Current
        {
            get
            {
                if (HubOperationContext.Current != null)
                {
                    var currentCbpOperationContext = OperationContext.Current.Extensions.Find<CbpOperationContext>();
                    // The first access in an operation creates and registers the wrapper; later
                    // accesses find it through the extension lookup.
                    return currentCbpOperationContext ?? new CbpOperationContext(HubOperationContext.Current);
                }

                return null;
            }
        }

        public TContext GetContext<TContext>()
        {
            return _hubOperationContext.GetContext<TContext>();
        }

        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Simplification d'écriture")]
        public bool HasContext<TContext>()
        {
            return _hubOperationContext.HasContext<TContext>();
        }

        #region IExtension<OperationContext> Members

        /// <summary>
        /// Attach and Detach have nothing to set up or release, because the wrapper holds only its
        /// hub context.
        /// </summary>
        public void Attach(OperationContext owner)
        {
        }

        public void Detach(OperationContext owner)
        {
        }

        #endregion
    }
}

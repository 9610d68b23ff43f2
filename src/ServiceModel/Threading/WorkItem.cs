using System;
using System.Threading;

namespace Ixriren.Framework.ServiceModel.Threading
{
    /// <summary>
    /// Objet de travail
    /// </summary>
    [Serializable]
    internal class WorkItem : IDisposable
    {
        private object m_State;
        private SendOrPostCallback m_Method;
        /// <summary>
        /// The wait handle is not serialized, so it is null after deserialization.
        /// </summary>
        [NonSerialized]
        private ManualResetEvent m_AsyncWaitHandle;

        /// <summary>
        /// Handle d'attente de performance du code assynchrone.
        /// </summary>
        public WaitHandle AsyncWaitHandle
        {
            get
            {
                return m_AsyncWaitHandle;
            }
        }

        internal WorkItem(SendOrPostCallback d, object state)
        {
            m_Method = d;
            m_State = state;
            // Starts unsignaled until CallBack has run.
            m_AsyncWaitHandle = new ManualResetEvent(false);
        }

        internal void CallBack()
        {
            // The handle is set only after the callback returns. If the callback throws, waiters
            // are never released.
            m_Method(m_State);
            m_AsyncWaitHandle.Set();
        }

        #region Dispose
        /// <summary>
        /// Libère les ressources utilisées par cet objet de travail.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Libère les ressources utilisées par cet objet de travail.
        /// </summary>
        /// <param name="disposing">Libérer aussi les ressources managées.</param>
        protected void Dispose(bool disposing)
        {
            // Only the managed wait handle is released. A call with disposing false does nothing.
            if (disposing)
            {
                m_AsyncWaitHandle.Dispose();
            }
        }
        #endregion
    }
}

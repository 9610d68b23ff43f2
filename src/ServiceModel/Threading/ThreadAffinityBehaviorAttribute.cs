using System;

namespace Ixriren.Framework.ServiceModel.Threading
{
    /// <summary>
    /// WCF ThreadBehaviorAttribute for affinity threading engine.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ThreadAffinityBehaviorAttribute : ThreadPoolBehaviorAttribute
    {
        /// <summary>
        /// The base is built with a size of 1, so every call runs on the same worker thread.
        /// ThreadName is the pool name, "Affinity Worker Thread" unless one is given.
        /// </summary>
        public string ThreadName
        {
            get { return this.PoolName; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceType">The service type.</param>
        public ThreadAffinityBehaviorAttribute(Type serviceType)
            : this(serviceType, "Affinity Worker Thread")
        { 
        }

        /// <summary>
        /// Constructor!
        /// </summary>
        /// <param name="serviceType">The service type.</param>
        /// <param name="threadName">The thread name.</param>
        public ThreadAffinityBehaviorAttribute(Type serviceType, string threadName)
            : base(1, serviceType, threadName)
        {
        }
    }
}

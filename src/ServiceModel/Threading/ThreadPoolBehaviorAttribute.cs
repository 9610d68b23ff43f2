using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Ixriren.Framework.ServiceModel.Threading
{
    /// <summary>
    /// WCF behavior running the operations of a service on a pool of dedicated threads named
    /// <see cref="PoolName"/>: the pool is the <see cref="DispatchRuntime.SynchronizationContext"/>
    /// of every endpoint of the service, shared by its contracts until the host closes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ThreadPoolBehaviorAttribute : Attribute, IContractBehavior
    {
        /// <summary>
        /// One pool per service type, so that every contract of the service uses the same threads.
        /// </summary>
        private static readonly Dictionary<Type, ThreadPoolSynchronizer> s_synchronizers = new Dictionary<Type, ThreadPoolSynchronizer>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="poolSize">Number of threads.</param>
        /// <param name="serviceType">The service type.</param>
        /// <param name="poolName">Name given to the threads.</param>
        public ThreadPoolBehaviorAttribute(int poolSize, Type serviceType, string poolName)
        {
            PoolSize = poolSize;
            ServiceType = serviceType;
            PoolName = poolName;
        }

        /// <summary>
        /// Number of threads.
        /// </summary>
        public int PoolSize { get; private set; }

        /// <summary>
        /// The service type.
        /// </summary>
        public Type ServiceType { get; private set; }

        /// <summary>
        /// Name given to the threads.
        /// </summary>
        public string PoolName { get; private set; }

        /// <summary>
        /// See <see cref="IContractBehavior.ApplyDispatchBehavior"/>.
        /// </summary>
        public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
        {
            Check.CheckIsNotNull(dispatchRuntime, () => Check.ThrowNull("dispatchRuntime"));
            ThreadPoolSynchronizer synchronizer;
            lock (s_synchronizers)
            {
                if (!s_synchronizers.TryGetValue(ServiceType, out synchronizer))
                {
                    synchronizer = new ThreadPoolSynchronizer(PoolSize, PoolName);
                    s_synchronizers[ServiceType] = synchronizer;
                    // The threads end with the host that created them.
                    dispatchRuntime.ChannelDispatcher.Host.Closed += (sender, e) => CloseThreads(ServiceType, synchronizer);
                }
            }

            dispatchRuntime.SynchronizationContext = synchronizer;
        }

        /// <summary>
        /// See <see cref="IContractBehavior.AddBindingParameters"/>.
        /// </summary>
        public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        /// <summary>
        /// See <see cref="IContractBehavior.ApplyClientBehavior"/>.
        /// </summary>
        public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }

        /// <summary>
        /// See <see cref="IContractBehavior.Validate"/>.
        /// </summary>
        public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint) { }

        private static void CloseThreads(Type serviceType, ThreadPoolSynchronizer synchronizer)
        {
            lock (s_synchronizers)
            {
                s_synchronizers.Remove(serviceType);
            }

            synchronizer.Dispose();
        }
    }
}

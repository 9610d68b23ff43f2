using System;
using System.Configuration;
using System.ServiceModel.Configuration;
using Ixriren.Framework.ServiceModel.Description;

namespace Ixriren.Framework.ServiceModel.Configuration {
    /// <summary>
    /// Behavior allowing fault messages to be returned with http status 200 instead of 500. This allows
    /// HTTP clients that has no access to Soap Body of a response in case of HTTP 500 to parse the entire fault.
    /// </summary>
    public class ForceHttp200OnFault : BehaviorExtensionElement {
        /// <summary>
        /// Gets the type of behavior.
        /// </summary>
        public override Type BehaviorType {
            get {
                // The created object is an IEndpointBehavior, so this element belongs among
                // endpoint behaviors in configuration. Code outside this assembly can reach the
                // internal behavior only through this element.
                return typeof(ForceHttp200OnFaultEndpointBehavior);
            }
        }

        /// <summary>
        /// Creates the behavior.
        /// </summary>
        /// <returns></returns>
        protected override object CreateBehavior() {
            return new ForceHttp200OnFaultEndpointBehavior();
        }
    }
}

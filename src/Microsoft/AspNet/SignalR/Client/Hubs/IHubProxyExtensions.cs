/*
 * Subscribes an object to hub events by reflection. Each public method of T becomes a handler
 * named after that method. Incoming untyped arguments are converted to the method's parameter
 * types before the method is invoked on the object. Handlers support zero to three parameters.
 */
using System;
using System.Linq;
using Microsoft.AspNet.SignalR.Client.Hubs;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Globalization;

namespace Microsoft.AspNet.SignalR.Client.Hubs
{
    internal static class IHubProxyExtensions
    {
        public static void OnInterface<T>(this IHubProxy hubProxy, T notifiedObject)
            where T:class
        {
            // For an interface, GetMethods returns only its own declared methods, not those of the
            // interfaces it extends.
            MethodInfo[] methods = typeof(T).GetMethods();

            foreach(MethodInfo method in methods)
            {
                ParameterInfo[] parameters = method.GetParameters();
                switch (parameters.Count())
	            {
                case 0:
                    hubProxy.On(method.Name, () => method.Invoke(notifiedObject, null));
                    break;
                case 1:
                    hubProxy.On(method.Name, (object p) => 
                        {
                            object o = TypeParameter(p, parameters[0]);
                            method.Invoke(notifiedObject, new object[] {o});
                        });
                    break;
                case 2:
                    hubProxy.On(method.Name, (object p1, object p2) =>
                        {
                            object o1 = TypeParameter(p1, parameters[0]);
                            object o2 = TypeParameter(p2, parameters[1]);
                            method.Invoke(notifiedObject, new object[] { o1, o2 });
                        });
                    break;
                case 3:
                    hubProxy.On(method.Name, (object p1, object p2, object p3) =>
                        {
                            object o1 = TypeParameter(p1, parameters[0]);
                            object o2 = TypeParameter(p2, parameters[1]);
                            object o3 = TypeParameter(p3, parameters[2]);
                            method.Invoke(notifiedObject, new object[] { o1, o2, o3 });
                        });
                    break;
                // Four or more parameters throw here, after handlers for the earlier methods have
                // already been registered on the proxy.
                default:
                    throw new NotSupportedException();
	            }
            }
        }

        /// <summary>
        /// int and string are converted directly; any other non-null argument is treated as a JSON
        /// value and deserialized to the parameter type.
        /// </summary>
        private static object TypeParameter(object p, ParameterInfo parameter)
        {
            // Convert.ToInt32 turns a null argument into 0, whereas every other parameter type
            // receives null.
            if (parameter.ParameterType.Equals(typeof(int)))
            {
                return Convert.ToInt32(p, CultureInfo.InvariantCulture);
            }
            if (parameter.ParameterType.Equals(typeof(string)))
            {
                return p;
            }
            // Null passes through unchanged for every type other than int.
            if (p == null)
            {
                return p;
            }
            // An argument that is already a JToken is converted directly, and any other value is
            // wrapped with JToken.FromObject first. For example, a JObject {"Count":2} bound to a
            // class parameter with a Count property yields an instance with Count set to 2.
            return (p as JToken ?? JToken.FromObject(p)).ToObject(parameter.ParameterType);
        }
    }
}

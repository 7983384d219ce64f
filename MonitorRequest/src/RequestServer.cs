using System;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace MonitorRequest
{
    /// <summary>
    /// Defines the remote contract: callers get Proxy and make these calls over TCP on the object
    /// published at the service URL.
    /// </summary>
    public abstract class RequestServer : MarshalByRefObject
    {
        public const int ServicePort = 8085;
        public const string ServiceName = "ProcessMonitor";

        /// <summary>
        /// Cached proxy, built on the first Proxy get and then shared by every caller in the
        /// process.
        /// </summary>
        private static RequestServer proxy;

        public abstract long ERPRequest(long partNumber, int quantity, string billingAddress);
        public abstract string InventoryRequest(long orderNumber, int quantity, long partNumber);
        public abstract string ShippingRequest(long orderNumber, string availabilityDate, string shippingAddress);

        public static RequestServer Proxy
        {
            // Synchronized, so concurrent first calls register the TCP channel once.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get {
                if (proxy == null) {
                    TcpChannel channel = new TcpChannel();
                    // Done once, since registering a second channel under the same default name
                    // throws.
                    ChannelServices.RegisterChannel(channel);
                    proxy = (RequestServer)Activator.GetObject(typeof(RequestServer), "tcp://localhost:" + ServicePort + "/" + ServiceName);
                }

                return proxy;
            }
        }
    }
}

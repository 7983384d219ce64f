// Stand-in for the ProcessMonitor server that RequestServer.Proxy calls: the order, inventory and
// shipping systems behind it are not part of this back end. It answers from each request's input.
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using MonitorRequest;

namespace ProcessMonitor
{
    public class ProcessMonitor : RequestServer
    {
        private static long lastOrderNumber = 0;

        public override long ERPRequest(long partNumber, int quantity, string billingAddress)
        {
            return Interlocked.Increment(ref lastOrderNumber);
        }

        public override string InventoryRequest(long orderNumber, int quantity, long partNumber)
        {
            return DateTime.Today.ToString("yyyy-MM-dd");
        }

        public override string ShippingRequest(long orderNumber, string availabilityDate, string shippingAddress)
        {
            return "Order " + orderNumber + " ships on " + availabilityDate + " to " + shippingAddress;
        }

        public static void Main()
        {
            ChannelServices.RegisterChannel(new TcpChannel(ServicePort), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(ProcessMonitor), ServiceName, WellKnownObjectMode.Singleton);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

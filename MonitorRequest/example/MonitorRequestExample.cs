// Places one order through RequestServer.Proxy:
// MonitorRequestExample PART QUANTITY BILLING_ADDRESS SHIPPING_ADDRESS
using System;
using MonitorRequest;

class MonitorRequestExample
{
    static void Main(string[] args)
    {
        // Missing or non-numeric arguments throw here, before any request is sent.
        long partNumber = long.Parse(args[0]);
        int quantity = int.Parse(args[1]);
        RequestServer server = RequestServer.Proxy;

        // Each call needs the one before it: the order number returned here goes to
        // InventoryRequest and ShippingRequest, and the availability date from InventoryRequest
        // goes to ShippingRequest.
        long orderNumber = server.ERPRequest(partNumber, quantity, args[2]);
        Console.WriteLine(orderNumber);
        string availabilityDate = server.InventoryRequest(orderNumber, quantity, partNumber);
        Console.WriteLine(availabilityDate);
        Console.WriteLine(server.ShippingRequest(orderNumber, availabilityDate, args[3]));
    }
}

/*
 * Requests an instant quote in US dollars for the ticker named on the command line, attaching a
 * SOAP payment header with card details to the Securities client first, then prints the ticker and
 * quote.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Design;
using System.CodeDom.Compiler;
using System.Configuration.Assemblies;
using System.Resources;
using System.Web;
using System.Web.Services;
using System.Xml.Serialization;
using System.Xml.Schema;
using TorteRo;
class Application
{
    public static void Main(string[] args)
    {
        // With no command-line arguments, this indexing throws IndexOutOfRangeException before any
        // request is made.
        string ticker = args[0];
        Securities securities = new Securities();
        SoapPaymentHeader payment = new SoapPaymentHeader();
        payment.CreditCardNumber = "12345";
        payment.ExpirationDate = DateTime.Today;
        payment.CreditCardType = CardType.VISA;
        // The header must be assigned before InstantQuote is called for it to accompany that
        // request.
        securities.Payment = payment;
        Console.WriteLine("{0} = {1}", ticker,
        securities.InstantQuote(ticker, CurrencyType.US_DOLLARS));
    }
}

<%@ WebService Language="C#" Class="SoapTraceExample" %>

using System.Web.Services;

// Each response of Greet is appended to /tmp/SoapTrace.log by SoapTraceExtension.
public class SoapTraceExample : WebService
{
    [WebMethod]
    [SoapTrace(FileName = "/tmp/SoapTrace.log")]
    public string Greet(string name)
    {
        return "Hello, " + name;
    }
}

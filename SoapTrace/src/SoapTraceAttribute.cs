/*
 * Marks a web method so the ASP.NET SOAP pipeline creates a SoapTraceExtension for it, through
 * ExtensionType; Priority sets its order among other extensions, and FileName is a value the
 * attribute carries for it.
 */
using System;
using System.Web.Services.Protocols;

[AttributeUsage(AttributeTargets.Method)]
public class SoapTraceAttribute : SoapExtensionAttribute
{
    private string fileName;
    private int priority;

    public override Type ExtensionType
    {
        get { return typeof(SoapTraceExtension); }
    }

    public override int Priority
    {
        get { return priority; }
        set { priority = value; }
    }

    public string FileName
    {
        get { return fileName; }
        set { fileName = value; }
    }
}

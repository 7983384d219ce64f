/*
 * Captures the SOAP response body of a web service call and appends it to a text log before it is
 * sent. ChainStream swaps the real message stream for an in-memory buffer. ProcessMessage moves
 * text between the two at each stage. postSerializeHandlers, set at AfterDeserialize, switches
 * which of the pair is the real stream for the response. The log path comes from GetInitializer
 * and is stored by Initialize.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

public class SoapTraceExtension : SoapExtension
{
    private string fileName;
    private Stream inboundStream;
    private Stream outboundStream;
    private bool postSerializeHandlers = false;
    private static readonly object logLock = new object();

    public override object GetInitializer(Type type)
    {
        // The default log sits in the temp directory, named after the type, e.g. "Svc.Orders"
        // gives "Svc.Orders.log".
        return Path.Combine(Path.GetTempPath(), type.FullName + ".log");
    }

    public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
    {
        // When the extension is applied via the attribute, its FileName overrides the default
        // path.
        return ((SoapTraceAttribute)attribute).FileName;
    }

    public override void Initialize(object initializer)
    {
        fileName = (string)initializer;
    }

    public override Stream ChainStream(Stream stream)
    {
        // Before the flag is set, the real stream is the input and a buffer is handed back;
        // afterwards the roles flip, so the serializer writes into the buffer.
        if (!postSerializeHandlers)
        {
            inboundStream = stream;
            outboundStream = new MemoryStream();
            return outboundStream;
        }
        else
        {
            outboundStream = stream;
            inboundStream = new MemoryStream();
            return inboundStream;
        }
    }

    public override void ProcessMessage(SoapMessage message)
    {
        switch (message.Stage)
        {
            case SoapMessageStage.BeforeDeserialize:
                // Fills the returned buffer from the real stream so deserialization reads the same
                // text.
                CopyStream(inboundStream, outboundStream);
                break;

            case SoapMessageStage.AfterDeserialize:
                postSerializeHandlers = true;
                break;

            case SoapMessageStage.BeforeSerialize:
                break;

            case SoapMessageStage.AfterSerialize:
                // The static lock serializes appends from all instances that share a log file.
                lock (logLock)
                    WriteTraceLogEntry("Response");
                // Only after logging is the buffered response copied to the real stream.
                CopyStream(inboundStream, outboundStream);
                break;

            default:
                throw new Exception("invalid stage");
        }
    }

    private void WriteTraceLogEntry(string messageTitle)
    {
        FileStream fileStream = new FileStream(fileName, FileMode.Append, FileAccess.Write);
        StreamWriter streamWriter = new StreamWriter(fileStream);
        streamWriter.WriteLine();
        streamWriter.WriteLine("{0} Message Received at {1}:", messageTitle, DateTime.Now);
        // Pushes the buffered header into the file so it precedes the appended body.
        streamWriter.Flush();

        AppendStream(inboundStream, fileStream);

        fileStream.Close();
    }

    private void CopyStream(Stream sourceStream, Stream destinationStream)
    {
        long sourcePosition = 0;
        long destinationPosition = 0;

        if (sourceStream.CanSeek)
        {
            sourcePosition = sourceStream.Position;
            sourceStream.Position = 0;
        }

        if (destinationStream.CanSeek)
        {
            destinationPosition = destinationStream.Position;
            destinationStream.Position = 0;
        }

        TextReader reader = new StreamReader(sourceStream);
        TextWriter writer = new StreamWriter(destinationStream);
        // WriteLine adds a trailing newline after the copied text.
        writer.WriteLine(reader.ReadToEnd());
        writer.Flush();

        // Restoring positions leaves both streams where the caller had them, e.g. a fresh buffer
        // goes back to 0 for reading.
        if (sourceStream.CanSeek)
            sourceStream.Position = sourcePosition;

        if (destinationStream.CanSeek)
            destinationStream.Position = destinationPosition;
    }

    private void AppendStream(Stream sourceStream, Stream destinationStream)
    {
        long sourcePosition = 0;

        if (sourceStream.CanSeek)
        {
            sourcePosition = sourceStream.Position;
            sourceStream.Position = 0;
        }

        if (destinationStream.CanSeek)
            destinationStream.Position = destinationStream.Length;

        TextReader reader = new StreamReader(sourceStream);
        TextWriter writer = new StreamWriter(destinationStream);
        writer.WriteLine(reader.ReadToEnd());
        writer.Flush();

        if (sourceStream.CanSeek)
            sourceStream.Position = sourcePosition;
    }
}

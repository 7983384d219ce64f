/*
 * Client proxy for a SOAP web service that lists file names and returns one file with its contents
 * and timestamps. Each WebDirectory method passes an operation name and an argument array to the
 * SoapHttpClientProtocol base. The base serializes the request, posts it to Url and deserializes
 * the reply, and the method casts the first element of the result array to its return type. Each
 * operation has a blocking form and a Begin/End pair; End, given the IAsyncResult from Begin,
 * yields the same result. WebFile is the shape of the GetFile reply.
 */
namespace WebFileUtil.localhost {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WebDirectorySoap", Namespace="http://tempuri.org/")]
    public class WebDirectory : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public WebDirectory() {
            // Every new instance targets this endpoint unless Url is changed before a call.
            this.Url = "http://localhost/WebFileShare/WebDirectory.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ListFiles", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] ListFiles() {
            object[] results = this.Invoke("ListFiles", new object[0]);
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginListFiles(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ListFiles", new object[0], callback, asyncState);
        }
        
        public string[] EndListFiles(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WebFile GetFile(string fileName) {
            object[] results = this.Invoke("GetFile", new object[] {
                        fileName});
            // The single returned object sits at index zero of the results array and is cast to
            // the declared type.
            return ((WebFile)(results[0]));
        }
        
        public System.IAsyncResult BeginGetFile(string fileName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetFile", new object[] {
                        fileName}, callback, asyncState);
        }
        
        public WebFile EndGetFile(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WebFile)(results[0]));
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class WebFile {
        
        public string Name;
        
        /// <summary>
        /// The bytes travel as base64 text inside the XML and are decoded back into this array when
        /// the reply is deserialized.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Contents;
        
        public System.DateTime CreationTime;
        
        public System.DateTime LastAccessTime;
        
        public System.DateTime LastWriteTime;
    }
}

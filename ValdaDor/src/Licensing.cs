using System;
using System.Security.Policy;
using System.Security;
using System.Security.Cryptography;
using System.Runtime.Remoting.Messaging;

namespace ValdaDor
{
    /// <summary>
    /// MarshalByRefObject lets another AppDomain call this object through a proxy instead of a
    /// copy.
    /// </summary>
    public class Licensing : System.MarshalByRefObject
    {
        public bool Validate(string resource, LicenseInfo licenseInfo)
        {
            bool verified = true;
            return verified;
        }

    }

    [Serializable]
    public class LicenseInfo
    {
        string license = "";
        DateTime expirationDate = default(DateTime);

        public LicenseInfo(string license, DateTime expirationDate)
        {
            this.license = license;
            this.expirationDate = expirationDate;
        }

        public string License { get { return license; } }
        public DateTime ExpirationDate { get { return expirationDate; } }
    }

    [Serializable]
    internal class LicenseConfirmation : ILogicalThreadAffinative
    {
        string confirmation;

        public LicenseConfirmation(string confirmation) { this.confirmation = confirmation; }
        public string Confirmation { get { return confirmation; } }
    }
}

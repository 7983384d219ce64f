/*
 * Sends the bytes of a file in the shared folder /Public/ to remote callers. GetFile looks through
 * the call context's remoting headers for the first LicenseInfo value. Unless the EnableLicensing
 * app setting reads FALSE in any letter case, a missing LicenseInfo stops the request and a
 * present one goes to Licensing.Validate. Only after that is the path checked against the folder
 * and the file read whole.
 */
using System ;
using System.IO ;
using System.Runtime.Remoting.Messaging ;
using System.Configuration ;

using ValdaDor ;

namespace SoapFileShare
{
	public class File : MarshalByRefObject
	{
		private string rootDirectory = @"/Public/" ;


		public File ()
		{
			if (! System.IO.Directory.Exists (rootDirectory))
				System.IO.Directory.CreateDirectory (rootDirectory) ;
		}


		public byte [] GetFile (string fileName)
		{
			LicenseInfo licenseInfo = null ;
			Header [] headers = CallContext.GetHeaders () ;
		
			// The loop stops at the first header whose value is a LicenseInfo; a null header array
			// leaves licenseInfo null.
			for (int i = 0 ;
						headers != null && i < headers.Length && licenseInfo == null ; i++)
				licenseInfo = headers [i].Value as LicenseInfo ;
		
			if (ConfigurationSettings.AppSettings ["EnableLicensing"].ToUpper () != "FALSE")
			{
				if (licenseInfo != null)
				{
					Licensing lic = new Licensing () ;
		
					lic.Validate (fileName, licenseInfo) ;
				}
				else
					throw new ApplicationException (
							"The necessary licensing information was " +
							"not included with the request for file '" +
							fileName + "'.") ;
			}
		
			CheckInsideRoot (fileName) ;

			Stream stream = System.IO.File.Open (rootDirectory + fileName, FileMode.Open, FileAccess.Read, FileShare.Read) ;
			// The whole file goes into one array, so its length is cast to int.
			byte [] bits = new byte [(int) stream.Length] ;
			stream.Read (bits, 0, (int) stream.Length) ;
			stream.Close () ;
			return (bits) ;
		}


		private void CheckInsideRoot (string relativePath)
		{
			string separator = Path.DirectorySeparatorChar.ToString () ;
			string root = Path.GetFullPath (rootDirectory) ;
			if (! root.EndsWith (separator))
				root += separator ;
			string full = Path.GetFullPath (rootDirectory + relativePath) ;
			// Appending the separator to the full path lets the root folder itself pass, while a
			// sibling such as /PublicX/ still fails.
			if (! (full + separator).StartsWith (root, StringComparison.OrdinalIgnoreCase))
				throw new UnauthorizedAccessException (
						"The path '" + relativePath + "' lies outside the shared folder.") ;
		}
	}
}

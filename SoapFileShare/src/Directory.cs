/*
 * Serves remote listings of the fixed shared folder /Public/, which each instance creates if it is
 * absent. Both listing methods pass the caller's relative path through CheckInsideRoot, which
 * throws before any query if the path resolves outside the folder. They then cut the root prefix,
 * so results are relative to the share.
 */
using System ;
using System.IO ;

namespace SoapFileShare
{
	public class Directory : MarshalByRefObject
	{
		/// <summary>
		/// Caller paths are concatenated straight onto this value, so its trailing slash separates
		/// the two parts; the prefix trimming in both methods also depends on its length.
		/// </summary>
		private string rootDirectory = @"/Public/" ;

		public Directory ()
		{
			if (! System.IO.Directory.Exists (rootDirectory))
				System.IO.Directory.CreateDirectory (rootDirectory) ;
		}

		public string [] GetFiles (string path)
		{
			CheckInsideRoot (path) ;

			string [] returnFiles = System.IO.Directory.GetFiles (rootDirectory + path) ;

			for (int i = 0 ; i < returnFiles.Length ; i++)
			{
				// Each result starts with rootDirectory, so cutting its length turns
				// /Public/docs/a.txt into docs/a.txt.
				char [] shortened = new
							char [returnFiles [i].Length - rootDirectory.Length] ;
				returnFiles [i].CopyTo (rootDirectory.Length, shortened, 0,
							returnFiles [i].Length - rootDirectory.Length) ;
				returnFiles [i] = new string (shortened) ;
			}

			return (returnFiles) ;
		}


		public string [] GetDirectories (string path)
		{
			CheckInsideRoot (path) ;

			string [] returnFiles = System.IO.Directory.GetDirectories (
						rootDirectory + path) ;

			for (int i = 0 ; i < returnFiles.Length ; i++)
			{
				char [] shortened = new
						char [returnFiles [i].Length - rootDirectory.Length] ;
				returnFiles [i].CopyTo (rootDirectory.Length, shortened, 0,
						returnFiles [i].Length - rootDirectory.Length) ;
				returnFiles [i] = new string (shortened) ;
			}

			return (returnFiles) ;
		}


		/// <summary>
		/// GetFullPath resolves segments such as .. before the prefix test, so ../etc becomes /etc,
		/// fails the comparison and throws.
		/// </summary>
		private void CheckInsideRoot (string relativePath)
		{
			string separator = Path.DirectorySeparatorChar.ToString () ;
			string root = Path.GetFullPath (rootDirectory) ;
			if (! root.EndsWith (separator))
				root += separator ;
			string full = Path.GetFullPath (rootDirectory + relativePath) ;
			// Appending the separator lets the root folder itself pass, while a sibling such as
			// /PublicX/ still fails.
			if (! (full + separator).StartsWith (root, StringComparison.OrdinalIgnoreCase))
				throw new UnauthorizedAccessException (
						"The path '" + relativePath + "' lies outside the shared folder.") ;
		}
	}
}

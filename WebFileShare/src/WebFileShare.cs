using System;
using System.ComponentModel;
using System.IO;
using System.Web;
using System.Web.Services;

namespace WebFileShare
{
	public struct WebFile
	{
		public string Name;			// The original name of the file
		public byte[] Contents;		// The contents of the file
		public DateTime CreationTime;
		public DateTime LastAccessTime;
		public DateTime LastWriteTime;
	}

	public class WebDirectory : System.Web.Services.WebService
	{
        public WebDirectory()
        {
            //CODEGEN: This call is required by the ASP.NET Web Services Designer
            InitializeComponent();
        }

        #region Component Designer generated code
        
        //Required by the Web Services Designer 
        private IContainer components = null;
                
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);           
        }
		
        #endregion

		[WebMethod]
		public string[] ListFiles()
		{
			// Returns full paths such as "/Public/a.txt", not bare names.
			return Directory.GetFiles("/Public");
		}

		[WebMethod]
		public WebFile GetFile(string fileName)
		{
			WebFile fileStructure = new WebFile();
			// Path.GetFileName drops any directory part, so the lookup stays inside /Public;
			// "sub/a.txt" opens /Public/a.txt.
			string fullPath = "/Public/" + Path.GetFileName(fileName);

			// Name keeps the caller's string exactly as given, including any directory part that
			// was dropped from the lookup.
			fileStructure.Name = fileName;
			
			using (Stream stream = File.Open(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				// The checked cast throws OverflowException for a length outside the uint range
				// instead of wrapping to a small size.
				fileStructure.Contents = new byte[checked((uint)stream.Length)];
				stream.Read(fileStructure.Contents, 0, (int)stream.Length);
			}

			// These times are read after the stream is closed and are in local time.
			fileStructure.CreationTime = File.GetCreationTime(fullPath);
			fileStructure.LastAccessTime = File.GetLastAccessTime(fullPath);
			fileStructure.LastWriteTime = File.GetLastWriteTime(fullPath);

			return fileStructure;
		}
	}
}

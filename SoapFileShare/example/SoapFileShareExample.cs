using System ;
using System.Configuration ;
using System.Text ;

// SoapFileShareExample PATH [FILE]: lists PATH in the share and prints FILE's text; the share's
// address comes from the setting ShareUrl in App.config.
class SoapFileShareExample
{
	static void Main (string [] args)
	{
		string shareUrl = ConfigurationManager.AppSettings ["ShareUrl"] ;
		try
		{
			SoapFileShare.Directory directory = (SoapFileShare.Directory) Activator.GetObject (
						typeof (SoapFileShare.Directory), shareUrl + "Directory.soap") ;
			foreach (string name in directory.GetDirectories (args [0]))
				Console.WriteLine (name) ;
			foreach (string name in directory.GetFiles (args [0]))
				Console.WriteLine (name) ;

			if (args.Length > 1)
			{
				SoapFileShare.File file = (SoapFileShare.File) Activator.GetObject (
							typeof (SoapFileShare.File), shareUrl + "File.soap") ;
				Console.Write (Encoding.UTF8.GetString (file.GetFile (args [1]))) ;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine (e.Message) ;
		}
	}
}

/*
 * Command-line client that prints the file names a SOAP web service reports, or downloads one
 * named file from it to a local path. Main checks the arguments, works out source and destination,
 * and passes control to ListFiles or GetFile by command word. Each of those creates its own
 * WebDirectory proxy. GetFile rebuilds the file from the returned bytes and then restores the
 * service's three timestamps.
 */
namespace WebFileUtil
{
    using global::WebFileUtil.localhost;
    using System;

    public class WebFileUtil
    {
        static int Main(string[] args)
        {
            // A lone DIR is the only form allowed with one argument; every other call needs a
            // command plus one or two names, e.g. GET a.txt or GET a.txt b.txt.
            if (!((args.Length == 1) && (args[0].ToUpper() == "DIR")))
            {
                if ((args.Length < 2) || (args.Length > 3))
                {
                    DisplayUsage();
                    return 64;
                }
            }

            string source = null;
            string destination = null;

            if (args.Length > 1)
            {
                source = args[1];
                // Without a third argument the file is saved under the name it has on the service,
                // so GET a.txt writes a.txt in the current directory.
                destination = source;
            
                if (args.Length == 3) destination = args[2];
            }
        
            // Upper-casing makes the match case-insensitive, so dir and Get also select their
            // branches.
            switch (args[0].ToUpper())
            {
                case "DIR":
                    ListFiles();
                    break;
                case "GET":
                    GetFile(source, destination);
                    break;
                default:
                    DisplayUsage();
                    break;
            }
            return 0;
        }

        private static void ListFiles()
        {
            WebDirectory service = new WebDirectory();

            string[] fileNames = service.ListFiles();
            foreach (string fileName in fileNames)
                Console.WriteLine(fileName);

            Console.WriteLine("\n{0} file(s) in directory.", fileNames.Length);
        }

        private static void GetFile(string source, string destination)
        {
            WebDirectory service = new WebDirectory();
            WebFile file = service.GetFile(source);
            
            // Create the file.
            System.IO.FileStream fileStream = System.IO.File.Create(destination);
            fileStream.Write(file.Contents, 0, file.Contents.Length);
            // The stream is closed before the times are set so that no later write or flush stamps
            // a new last write time over the one from the service.
            fileStream.Close();

            // Set creation, access and last write times.
            System.IO.File.SetCreationTime(destination, file.CreationTime);
            System.IO.File.SetLastAccessTime(destination, file.LastAccessTime);
            System.IO.File.SetLastWriteTime(destination, file.LastWriteTime);
        }

        private static void DisplayUsage()
        {
            Console.WriteLine("WebFile is used to send and retrieve files from the WebDirectory web service.");
            Console.WriteLine("\nUsage:  WebFile command source [destination]");
            Console.WriteLine("\tcommand     - Either DIR or GET.");
            Console.WriteLine("\tsource      - The the name of the file to either retrieve or send.");
            Console.WriteLine("\tdestination - Optionally the name of the destination file.");
            Console.WriteLine("\nExamples:");
            Console.WriteLine("\tWebFile GET somefile.exe");
            Console.WriteLine("\tWebFile GET somefile.exe c:\\temp");
            Console.WriteLine("\tWebFile GET somefile.exe c:\\temp\\myfile.exe");
        }
   }
}

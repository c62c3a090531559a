using System;

using GrassValley.Mseries.AppServer;
using GrassValley.Mseries.TransferQueue;

namespace AS02ImportExample
{
    // Does the host's part: creates the plug-in on the stand-ins over the storage folder given as
    // the argument, waits for Enter and stops it.
    public class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                AS02Import.AS02Import import = new AS02Import.AS02Import(new FolderAppServer(args[0]), new FolderXfrQueue(args[0]));
                Console.WriteLine("AS02Import is running. Press Enter to stop.");
                Console.ReadLine();
                import.StopImportMonitor();
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
        }
    }
}

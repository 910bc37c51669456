// Stands in for the vendor's extranet: runs ExtranetServer on the given address (default
// http://localhost:5480/, the product selector's configured ExtranetLocation) until Enter is pressed
// or the process is stopped.
using System;
using System.Threading;

namespace Extranet
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://localhost:5480/";
            using (var server = new ExtranetServer(prefix))
            {
                server.Start();
                Console.WriteLine("Extranet stand-in listening on " + server.Prefix);
                if (Console.IsInputRedirected)
                {
                    Thread.Sleep(Timeout.Infinite);
                }

                Console.ReadLine();
            }

            return 0;
        }
    }
}

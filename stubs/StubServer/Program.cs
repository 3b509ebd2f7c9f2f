// Starts the stub server that stands in for the provider's sign-in, management and SOAP services.
using System;
using System.Configuration;
using System.Threading;

namespace StubServer
{
    static class Program
    {
        static void Main()
        {
            int port = int.Parse(ConfigurationManager.AppSettings["Port"]);
            using (var server = new Server(port))
            {
                server.Start();
                Console.WriteLine("Stub server on http://127.0.0.1:{0}/ (core/, management/v1/approve/, EFaturaService.svc); Ctrl+C stops it.", port);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}

// Stand-in for the Windows shutdown command (shutdown.exe), which the progress page starts when
// "shut down after the run" is on. It shuts nothing down: it records the request, with the time
// and the arguments, in shutdown-requests.log beside itself.
namespace Stubs.Shutdown
{
    using System;
    using System.Globalization;
    using System.IO;

    internal static class Program
    {
        private static int Main(string[] args)
        {
            string request = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} shutdown {1}", DateTime.Now, string.Join(" ", args));
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "shutdown-requests.log"), request + Environment.NewLine);
            Console.WriteLine(request);
            return 0;
        }
    }
}

// Stand-in for the Android system's start of the app (no device here): sets the app data folder
// (APP_DATA_DIR, by default Cyretix under the system temp folder, as the Android stand-in's), starts
// the app through the host and reads one command a line from standard input until quit or the end
// of the input, printing the screen after each.
using System;
using System.IO;

namespace AndroidHost
{
    public static class Program
    {
        public static void Main()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("APP_DATA_DIR")))
            {
                Environment.SetEnvironmentVariable("APP_DATA_DIR", Path.Combine(Path.GetTempPath(), "Cyretix"));
            }

            using (var host = new Host())
            {
                Console.Write(host.Start());
                while (!host.HasQuit)
                {
                    if (!Console.IsInputRedirected)
                    {
                        Console.Write("> ");
                    }

                    var line = Console.ReadLine();
                    if (line == null)
                    {
                        break;
                    }

                    if (Console.IsInputRedirected)
                    {
                        Console.WriteLine("> " + line);
                    }

                    Console.Write(host.Run(line));
                }
            }
        }
    }
}

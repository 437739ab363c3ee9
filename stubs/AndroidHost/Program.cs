// Stand-in for the Android system's start of the app (no device here): starts the app through the
// host and reads one command a line from standard input until quit or the end of the input, printing
// the screen after each.
using System;

namespace AndroidHost
{
    public static class Program
    {
        public static void Main()
        {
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

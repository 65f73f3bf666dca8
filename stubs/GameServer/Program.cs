// Stand-in game server: the console program. Prints "listening tcp=<port> udp=<port> http=<port>" first, then reads
// operator commands on stdin, one a line ("quit" stops it; the others in Handlers.Operator). The end of stdin does not stop it.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Server server = Server.Start(Settings.Parse(args));
            Console.WriteLine("listening tcp=" + server.TcpPort + " udp=" + server.UdpPort + " http=" + server.HttpPort);
            ManualResetEventSlim quit = new ManualResetEventSlim();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (Command(server, line.Trim()))
                    {
                        quit.Set();
                        return;
                    }
                }
            }) { IsBackground = true }.Start();
            quit.Wait();
            server.Stop();
        }

        /// <summary>Runs one operator command; true when it is "quit".</summary>
        private static bool Command(Server server, string line)
        {
            switch (line)
            {
                case "quit":
                    return true;
                case "":
                    return false;
                default:
                    if (!server.Operator(line))
                    {
                        Console.WriteLine("unknown command: " + line);
                    }
                    return false;
            }
        }
    }
}

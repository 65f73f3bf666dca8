// Stand-in game server: the sockets on 127.0.0.1 — TCP and UDP on the game port, HTTP on its own port.
// A UDP datagram is an id byte and the payload.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityPluginForWindowsPhone;

namespace GameServer
{
    /// <summary>
    /// Opens listeners on the loopback address: TCP and UDP share one port number, and an HTTP
    /// listener gets its own port. When port 0 is asked for, it retries while UDP cannot bind the
    /// TCP port it was given, up to 21 tries; a fixed port fails on the first clash. Three
    /// background threads then accept TCP connections, receive UDP datagrams and accept HTTP
    /// connections. Each TCP connection runs on its own thread and stays in the conns list until
    /// its Run returns. Each HTTP connection answers one request, with 404 when Server.OnHttp
    /// returns null. Stop sets the flag, closes all sockets and closes every open connection.
    /// </summary>
    public class Net
    {
        private readonly Server server;

        private TcpListener tcp;

        private UdpClient udp;

        private readonly TcpListener http;

        private readonly List<Conn> conns = new List<Conn>();

        private volatile bool stopped;

        public int TcpPort;

        public int HttpPort;

        public Net(Server server, int port, int httpPort)
        {
            this.server = server;
            for (int attempt = 0; this.udp == null; attempt++)
            {
                this.tcp = new TcpListener(IPAddress.Loopback, port);
                this.tcp.Start();
                this.TcpPort = ((IPEndPoint)this.tcp.LocalEndpoint).Port;
                try
                {
                    this.udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, this.TcpPort));
                }
                catch (SocketException)
                {
                    this.tcp.Stop();
                    if (port != 0 || attempt > 20)
                    {
                        throw;
                    }
                }
            }
            this.http = new TcpListener(IPAddress.Loopback, httpPort);
            this.http.Start();
            this.HttpPort = ((IPEndPoint)this.http.LocalEndpoint).Port;
            Loop(this.AcceptTcp);
            Loop(this.ReceiveUdp);
            Loop(this.AcceptHttp);
        }

        private static void Loop(ThreadStart body)
        {
            new Thread(body) { IsBackground = true }.Start();
        }

        private void AcceptTcp()
        {
            while (!this.stopped)
            {
                TcpClient client;
                try
                {
                    client = this.tcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    continue;
                }
                Conn conn = new Conn(client);
                lock (this.conns)
                {
                    this.conns.Add(conn);
                }
                Loop(() =>
                {
                    conn.Run(this.server.OnTcp, this.server.OnDrop);
                    lock (this.conns)
                    {
                        this.conns.Remove(conn);
                    }
                });
            }
        }

        private void ReceiveUdp()
        {
            while (!this.stopped)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = this.udp.Receive(ref from);
                }
                catch (Exception)
                {
                    continue;
                }
                if (data.Length > 0)
                {
                    byte[] payload = new byte[data.Length - 1];
                    Array.Copy(data, 1, payload, 0, payload.Length);
                    this.server.OnUdp(from, data[0], payload);
                }
            }
        }

        public void SendUdp(IPEndPoint to, Message m)
        {
            byte[] payload = m.getBuffer().toArray();
            byte[] data = new byte[payload.Length + 1];
            data[0] = (byte)m.id;
            Array.Copy(payload, 0, data, 1, payload.Length);
            try
            {
                this.udp.Send(data, data.Length, to);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
            }
        }

        private void AcceptHttp()
        {
            while (!this.stopped)
            {
                TcpClient client;
                try
                {
                    client = this.http.AcceptTcpClient();
                }
                catch (Exception)
                {
                    continue;
                }
                Loop(() => this.ServeHttp(client));
            }
        }

        /// <summary>One HTTP/1.x request a connection: the request line, the headers, a Content-Length body.</summary>
        private void ServeHttp(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string[] lines = ReadHead(stream).Split("\r\n");
                    string[] request = lines[0].Split(' ');
                    int length = 0;
                    foreach (string line in lines)
                    {
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        {
                            length = int.Parse(line.Substring(15).Trim());
                        }
                    }
                    byte[] body = new byte[length];
                    for (int done = 0, n; done < length; done += n)
                    {
                        n = stream.Read(body, done, length - done);
                        if (n <= 0)
                        {
                            throw new IOException("request body cut short");
                        }
                    }
                    string path = request.Length > 1 ? request[1].Split('?')[0] : "/";
                    string answer = this.server.OnHttp(request[0], path, Encoding.UTF8.GetString(body));
                    byte[] content = Encoding.UTF8.GetBytes(answer ?? "not found");
                    string head = "HTTP/1.1 " + (answer == null ? "404 Not Found" : "200 OK") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(content);
                }
                catch (Exception e) when (e is IOException || e is FormatException || e is SocketException)
                {
                }
            }
        }

        private static string ReadHead(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0)
                {
                    throw new IOException("request cut short");
                }
                head.Append((char)b);
            }
            return head.ToString();
        }

        public void Stop()
        {
            this.stopped = true;
            this.tcp.Stop();
            this.udp.Close();
            this.http.Stop();
            lock (this.conns)
            {
                foreach (Conn conn in this.conns.ToArray())
                {
                    conn.Close();
                }
            }
        }
    }
}

// Stand-in game server: the running server — settings, sockets, accounts, who is online — and the entry points
// the sockets call. Every message is handled under one lock, one at a time.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using UnityPluginForWindowsPhone;

namespace GameServer
{
    public class Server
    {
        public readonly Settings Settings;

        public readonly Accounts Accounts;

        /// <summary>Where the server's log lines go; stdout unless replaced.</summary>
        public Action<string> Log = Console.WriteLine;

        /// <summary>The TCP connection each online userid is logged in on.</summary>
        public readonly Dictionary<int, Conn> Online = new Dictionary<int, Conn>();

        /// <summary>The last UDP endpoint each userid sent from.</summary>
        public readonly Dictionary<int, IPEndPoint> UdpEndpoints = new Dictionary<int, IPEndPoint>();

        private readonly Net net;

        private readonly Handlers handlers;

        private readonly object gate = new object();

        public int TcpPort
        {
            get { return this.net.TcpPort; }
        }

        public int UdpPort
        {
            get { return this.net.TcpPort; }
        }

        public int HttpPort
        {
            get { return this.net.HttpPort; }
        }

        private Server(Settings settings)
        {
            this.Settings = settings;
            this.Accounts = new Accounts(settings.DataFile);
            this.handlers = new Handlers(this);
            this.net = new Net(this, settings.Port, settings.HttpPort);
        }

        /// <summary>Starts listening on 127.0.0.1; the ports are on the returned server.</summary>
        public static Server Start(Settings settings)
        {
            return new Server(settings);
        }

        public void Stop()
        {
            this.net.Stop();
        }

        internal void OnTcp(Conn conn, Message m)
        {
            lock (this.gate)
            {
                this.handlers.Handle(this.handlers.Tcp, conn, m);
            }
        }

        internal void OnUdp(IPEndPoint from, int id, byte[] payload)
        {
            lock (this.gate)
            {
                if (payload.Length >= 4)
                {
                    int userid = myIO.bytes2Int(payload);
                    if (this.Accounts.ById(userid) != null)
                    {
                        this.UdpEndpoints[userid] = from;
                    }
                }
                this.handlers.Handle(this.handlers.Udp, from, new Message(id, payload));
            }
        }

        internal void OnDrop(Conn conn)
        {
            lock (this.gate)
            {
                this.LogOut(conn);
            }
        }

        internal string OnHttp(string method, string path, string body)
        {
            lock (this.gate)
            {
                return this.handlers.Http(method, path, body);
            }
        }

        /// <summary>An operator's command line (Handlers.Operator); false when it is not one.</summary>
        public bool Operator(string line)
        {
            lock (this.gate)
            {
                return this.handlers.Operator(line);
            }
        }

        /// <summary>Marks the account on this connection offline.</summary>
        public void LogOut(Conn conn)
        {
            Conn current;
            if (conn.userid != 0 && this.Online.TryGetValue(conn.userid, out current) && current == conn)
            {
                this.Online.Remove(conn.userid);
                Log("offline " + conn.userid);
            }
            conn.userid = 0;
        }

        /// <summary>Runs the action, under the lock as a message would be, after the given seconds.</summary>
        public void Later(double seconds, Action action)
        {
            Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(_ =>
            {
                lock (this.gate)
                {
                    action();
                }
            });
        }

        public void SendUdp(IPEndPoint to, Message m)
        {
            this.net.SendUdp(to, m);
        }
    }
}

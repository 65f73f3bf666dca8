// Stand-in game server: one client's TCP connection. Frames are an id byte, a big-endian int length and the payload.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityPluginForWindowsPhone;

namespace GameServer
{
    public class Conn
    {
        private readonly TcpClient client;

        private readonly NetworkStream stream;

        private readonly object sendLock = new object();

        private volatile bool closed;

        /// <summary>The account logged in on this connection; 0 for none.</summary>
        public int userid;

        public readonly EndPoint remote;

        public Conn(TcpClient client)
        {
            this.client = client;
            this.client.NoDelay = true;
            this.stream = client.GetStream();
            this.remote = client.Client.RemoteEndPoint;
        }

        public bool Alive
        {
            get { return !this.closed; }
        }

        /// <summary>Reads frames until the connection ends, handing each to received; then calls dropped once.</summary>
        public void Run(Action<Conn, Message> received, Action<Conn> dropped)
        {
            try
            {
                byte[] head = new byte[5];
                while (ReadFully(head))
                {
                    int length = (head[1] << 24) | (head[2] << 16) | (head[3] << 8) | head[4];
                    if (length < 0)
                    {
                        break;
                    }
                    byte[] payload = new byte[length];
                    if (!ReadFully(payload))
                    {
                        break;
                    }
                    received(this, new Message(head[0], payload));
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            this.Close();
            dropped(this);
        }

        private bool ReadFully(byte[] buffer)
        {
            int done = 0;
            while (done < buffer.Length)
            {
                int n = this.stream.Read(buffer, done, buffer.Length - done);
                if (n <= 0)
                {
                    return false;
                }
                done += n;
            }
            return true;
        }

        /// <summary>Sends one frame; a dead connection drops it silently.</summary>
        public void Send(Message m)
        {
            byte[] payload = m.getBuffer().toArray();
            byte[] frame = new byte[5 + payload.Length];
            frame[0] = (byte)m.id;
            frame[1] = (byte)(payload.Length >> 24);
            frame[2] = (byte)(payload.Length >> 16);
            frame[3] = (byte)(payload.Length >> 8);
            frame[4] = (byte)payload.Length;
            Array.Copy(payload, 0, frame, 5, payload.Length);
            lock (this.sendLock)
            {
                if (this.closed)
                {
                    return;
                }
                try
                {
                    this.stream.Write(frame, 0, frame.Length);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                {
                    this.closed = true;
                }
            }
        }

        public void Close()
        {
            this.closed = true;
            this.client.Close();
        }
    }
}

/*
 * Session keeps one server link made of a TCP stream and a UDP socket, and each has its own
 * background reader thread. connect stores the host and port, opens TCP with a time limit, starts
 * the TCP reader and then opens UDP; UDP can later be reopened from the stored endpoint. tcplock
 * guards tcp and stream, and udplock guards udp. Each reader is handed its own socket so it can
 * tell when it has been replaced. Link state reaches the game only through the static flags in
 * ShareNetWork.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace UnityPluginForWindowsPhone
{
    /// <summary>
    /// The connection to the game server: one TCP connection (frame: id byte, int length, payload) and
    /// one UDP socket (datagram: id byte, payload), each with a receive thread that hands every
    /// message to itsMessenger. Sending never throws: a dead link only sets the disconnect flags.
    /// After setnullUDP the next UDP send opens a new socket while the TCP link is up.
    /// </summary>
    public class Session
    {
        public int ID;

        /// <summary>
        /// Gets every received message on the reader threads, not on the Unity main thread, with
        /// false for TCP and true for UDP.
        /// </summary>
        public Messenger itsMessenger;

        /// <summary>
        /// The host and port are kept so openUDP can reopen UDP to the same endpoint after
        /// setnullUDP.
        /// </summary>
        private string host;

        private int port;

        private TcpClient tcp;

        /// <summary>
        /// stream is null before connect and after closeTCP; a null stream is how sends and
        /// sendMessageUDP tell that TCP is down.
        /// </summary>
        private NetworkStream stream;

        /// <summary>
        /// This is volatile because readUDP compares it with its own socket without taking udplock,
        /// and must see a swap made by another thread.
        /// </summary>
        private volatile UdpClient udp;

        private readonly object tcplock = new object();

        private readonly object udplock = new object();

        public Session(Messenger messenger)
        {
            this.itsMessenger = messenger;
        }

        /// <summary>Opens both links; false when the TCP connection cannot be made.</summary>
        public bool connect(string host, int port)
        {
            this.host = host;
            this.port = port;
            try
            {
                TcpClient client = new TcpClient();
                client.NoDelay = true;
                // This waits at most 5 seconds; a refused connection throws out of Wait and is
                // caught below, and both cases return false.
                if (!client.ConnectAsync(host, port).Wait(5000))
                {
                    client.Close();
                    return false;
                }
                // tcp and stream are set only after a successful connect, so a failed attempt
                // leaves them null.
                this.tcp = client;
                this.stream = client.GetStream();
            }
            catch (Exception e)
            {
                myDebug.mDebug(1, "connect " + host + ":" + port + " failed: " + e.Message);
                return false;
            }
            // readTCP takes the client it must watch so that, when it ends, it closes the link
            // only if the session still holds that same client.
            Thread t = new Thread(() => this.readTCP(this.tcp, this.stream));
            t.IsBackground = true;
            t.Start();
            // A UDP failure does not fail connect; it only sets disconnectudp.
            this.openUDP();
            return true;
        }

        public void sendMessageTCP(Message m)
        {
            lock (this.tcplock)
            {
                if (this.stream == null)
                {
                    ShareNetWork.disconnect = true;
                    return;
                }
                byte[] payload = m.getBuffer().toArray();
                // For a 3-byte payload the frame is 8 bytes: the id at 0, the length from
                // myIO.int2Bytes at 1..4 and the payload at 5..7; (byte) keeps only the id's low 8
                // bits.
                byte[] frame = new byte[5 + payload.Length];
                frame[0] = (byte)m.id;
                Array.Copy(myIO.int2Bytes(payload.Length), 0, frame, 1, 4);
                Array.Copy(payload, 0, frame, 5, payload.Length);
                try
                {
                    // The write happens under tcplock, so frames sent from different threads never
                    // interleave on the stream.
                    this.stream.Write(frame, 0, frame.Length);
                }
                catch (Exception)
                {
                    this.closeTCP();
                }
            }
        }

        public void sendMessageUDP(Message m, int flag)
        {
            lock (this.udplock)
            {
                // A UDP socket dropped by setnullUDP is reopened on the next send, but only while
                // TCP is up; openUDP takes udplock again, which Monitor allows on the same thread.
                if (this.udp == null && this.stream != null)
                {
                    this.openUDP();
                }
                if (this.udp == null)
                {
                    ShareNetWork.disconnectudp = true;
                    return;
                }
                byte[] payload = m.getBuffer().toArray();
                byte[] datagram = new byte[1 + payload.Length];
                datagram[0] = (byte)m.id;
                Array.Copy(payload, 0, datagram, 1, payload.Length);
                try
                {
                    this.udp.Send(datagram, datagram.Length);
                }
                catch (Exception)
                {
                    // A failed send drops the socket, and the next send reopens it.
                    this.setnullUDP();
                }
            }
        }

        public void setnullUDP()
        {
            lock (this.udplock)
            {
                if (this.udp != null)
                {
                    UdpClient old = this.udp;
                    // The field is cleared before Close so the reader's loop check fails and the
                    // reader stops, whichever exception Close causes in its Receive.
                    this.udp = null;
                    old.Close();
                }
                ShareNetWork.disconnectudp = true;
            }
        }

        public void setnullTCP()
        {
            lock (this.tcplock)
            {
                this.closeTCP();
            }
            // UDP is closed after tcplock is released, so this method never holds both locks at
            // once.
            this.setnullUDP();
        }

        /// <summary>
        /// Every caller holds tcplock. A second call finds tcp null but still sets the flags.
        /// </summary>
        private void closeTCP()
        {
            if (this.tcp != null)
            {
                this.tcp.Close();
                this.tcp = null;
                this.stream = null;
            }
            // A session that is no longer current, such as one torn down by connectServer, leaves
            // the global flags to its replacement.
            if (ShareNetWork.session == this)
            {
                ShareNetWork.disconnect = true;
                ShareNetWork.isConnect = false;
            }
        }

        private void openUDP()
        {
            lock (this.udplock)
            {
                try
                {
                    UdpClient client = new UdpClient();
                    client.Connect(this.host, this.port);
                    this.udp = client;
                    ShareNetWork.disconnectudp = false;
                    // The reader gets the local socket, not the field, so it can detect when it
                    // has been replaced.
                    Thread t = new Thread(() => this.readUDP(client));
                    t.IsBackground = true;
                    t.Start();
                }
                catch (Exception e)
                {
                    myDebug.mDebug(1, "udp " + this.host + ":" + this.port + " failed: " + e.Message);
                    ShareNetWork.disconnectudp = true;
                }
            }
        }

        private void readTCP(TcpClient client, NetworkStream s)
        {
            byte[] head = new byte[5];
            try
            {
                while (readFully(s, head))
                {
                    // A length of 0 gives an empty payload, which readFully accepts without
                    // reading.
                    byte[] payload = new byte[myIO.bytes2Int(new byte[] { head[1], head[2], head[3], head[4] })];
                    if (!readFully(s, payload))
                    {
                        break;
                    }
                    this.itsMessenger.onMessage(new Message(head[0], payload), false);
                }
            }
            catch (Exception)
            {
            }
            // The link is closed only if it is still this reader's client; a client that was
            // replaced or already closed leaves the current state alone.
            lock (this.tcplock)
            {
                if (this.tcp == client)
                {
                    this.closeTCP();
                }
            }
        }

        private void readUDP(UdpClient client)
        {
            while (this.udp == client)
            {
                byte[] datagram;
                try
                {
                    System.Net.IPEndPoint from = null;
                    datagram = client.Receive(ref from);
                }
                catch (SocketException)
                {
                    // A refused datagram is reported on the next receive; the socket stays usable.
                    continue;
                }
                catch (Exception)
                {
                    return;
                }
                // An empty datagram has no id byte, so it is skipped.
                if (datagram.Length == 0)
                {
                    continue;
                }
                // For a 4-byte datagram, the id is byte 0 and the payload is the 3 bytes after it.
                byte[] payload = new byte[datagram.Length - 1];
                Array.Copy(datagram, 1, payload, 0, payload.Length);
                this.itsMessenger.onMessage(new Message(datagram[0], payload), true);
            }
        }

        /// <summary>
        /// Read can return fewer bytes than asked for, so this loops until the buffer is full. It
        /// returns false at end of stream (0 bytes) and true at once for an empty buffer.
        /// </summary>
        private static bool readFully(NetworkStream s, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = s.Read(buffer, read, buffer.Length - read);
                if (n <= 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }
    }
}

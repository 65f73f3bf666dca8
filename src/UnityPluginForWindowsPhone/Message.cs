namespace UnityPluginForWindowsPhone
{
    /// <summary>
    /// One message of the game's protocol: its id and one buffer, written with myIO before it is sent and
    /// read with myIO when it arrives. Sending reads the buffer's bytes without moving them, so a kept
    /// message can be sent again.
    /// </summary>
    public class Message
    {
        public readonly int id;

        private readonly BufferData buffer;

        public Message(int id)
        {
            this.id = id;
            this.buffer = new BufferData();
        }

        /// <summary>A received message, read from its first byte.</summary>
        public Message(int id, byte[] data)
        {
            this.id = id;
            this.buffer = new BufferData(data);
        }

        public BufferData getBuffer()
        {
            return this.buffer;
        }
    }
}

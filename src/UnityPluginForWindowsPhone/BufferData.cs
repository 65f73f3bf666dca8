using System;

namespace UnityPluginForWindowsPhone
{
    /// <summary>
    /// A growable byte buffer: writes go to the end, reads move a separate position from the start.
    /// myIO puts the big-endian values in it a byte at a time.
    /// </summary>
    public class BufferData
    {
        private byte[] data;

        private int length;

        private int position;

        public BufferData()
        {
            this.data = new byte[32];
        }

        public BufferData(byte[] data)
        {
            this.data = data;
            this.length = data.Length;
        }

        /// <summary>The bytes written so far.</summary>
        public int getLength()
        {
            return this.length;
        }

        /// <summary>A copy of the bytes written so far.</summary>
        public byte[] toArray()
        {
            byte[] copy = new byte[this.length];
            Array.Copy(this.data, copy, this.length);
            return copy;
        }

        /// <summary>Grows the buffer, when needed, so that n more bytes fit.</summary>
        public void ensureAvail(int n)
        {
            if (this.length + n > this.data.Length)
            {
                Array.Resize(ref this.data, Math.Max(this.data.Length * 2, this.length + n));
            }
        }

        public void writeByte(byte b)
        {
            this.ensureAvail(1);
            this.data[this.length++] = b;
        }

        public void writeBytes(byte[] src, int offset, int count)
        {
            this.ensureAvail(count);
            Array.Copy(src, offset, this.data, this.length, count);
            this.length += count;
        }

        public byte readByte()
        {
            if (this.position >= this.length)
            {
                throw new IndexOutOfRangeException("read past the end of the message");
            }
            return this.data[this.position++];
        }

        public byte[] readBytes(int count)
        {
            if (count < 0 || this.position + count > this.length)
            {
                throw new IndexOutOfRangeException("read past the end of the message");
            }
            byte[] result = new byte[count];
            Array.Copy(this.data, this.position, result, 0, count);
            this.position += count;
            return result;
        }
    }
}

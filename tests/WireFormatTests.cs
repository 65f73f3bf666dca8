/*
 * Round-trip tests for myIO's encoders: values are written into one Message, its buffer bytes are
 * copied into a second Message, and reads made in the same order must return the same values.
 * Since reads follow write order, adding a write means adding its read at the matching position.
 */
using UnityPluginForWindowsPhone;
using Xunit;

namespace Tests
{
    /// <summary>The wire format the server reads: what myIO writes into a Message reads back the same.</summary>
    public class WireFormatTests
    {
        [Fact]
        public void EachValueWrittenReadsBack()
        {
            Message m = new Message(1);
            // 200 lies above the signed byte range, so reading it back as 200 shows bytes are
            // treated as unsigned.
            myIO.writeByte(200, m);
            myIO.writeShort((short)-12345, m);
            myIO.writeInt(-2000000000, m);
            myIO.writeLong(-9000000000000000000L, m);
            myIO.writeDouble(-0.125e-7, m);
            myIO.writeBoolean(true, m);
            myIO.writeBoolean(false, m);
            myIO.writeString("Đăng nhập — 8 ball", m);
            // A null string is expected to come back as an empty string, not null.
            myIO.writeString(null, m);
            myIO.writeArrayInt(new[] { 7, -1, int.MaxValue }, m);
            myIO.writeArrayByte(new[] { 0, 255 }, m);
            myIO.writeArrayString(new[] { "a", "ü" }, m);

            Message r = new Message(1, m.getBuffer().toArray());
            Assert.Equal(200, myIO.readByte(r));
            Assert.Equal(-12345, myIO.readShort(r));
            Assert.Equal(-2000000000, myIO.readInt(r));
            Assert.Equal(-9000000000000000000L, myIO.readLong(r));
            Assert.Equal(-0.125e-7, myIO.readDouble(r));
            Assert.True(myIO.readBoolean(r));
            Assert.False(myIO.readBoolean(r));
            Assert.Equal("Đăng nhập — 8 ball", myIO.readString(r));
            Assert.Equal(string.Empty, myIO.readString(r));
            Assert.Equal(new[] { 7, -1, int.MaxValue }, myIO.readArrayInt(r));
            Assert.Equal(new[] { 0, 255 }, myIO.readArrayByte(r));
            Assert.Equal(new[] { "a", "ü" }, myIO.readArrayString(r));
        }

        [Fact]
        public void IntIsBigEndianAndSendingLeavesTheMessageIntact()
        {
            Message m = new Message(105);
            // Bytes 1, 2, 3, 4 put the most significant byte first.
            myIO.writeInt(0x01020304, m);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, m.getBuffer().toArray());
            // A second copy giving the same bytes shows that taking the buffer does not consume
            // it.
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, m.getBuffer().toArray());
        }

        [Fact]
        public void ReadingPastTheEndFails()
        {
            Message r = new Message(1, new byte[] { 0, 5, 0, 65 });
            // Four bytes are too few for this string read, and the test expects an
            // IndexOutOfRangeException rather than a partial string.
            Assert.Throws<System.IndexOutOfRangeException>(() => myIO.readString(r));
        }
    }
}

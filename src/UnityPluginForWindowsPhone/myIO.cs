/*
 * Reads and writes primitive values on a Message's buffer in big-endian order, with the most
 * significant byte first, one byte at a time through getBuffer(). Most writers first call
 * ensureAvail on the buffer so it has room for the bytes they write. Strings are a 2-byte
 * character count followed by 2 bytes for each UTF-16 code unit, and arrays are a 2-byte element
 * count followed by their elements. Because the format carries no type tags, the reader must call
 * the read methods in the same order the writer used.
 */
using UnityEngine;
using System;
using System.Text;
using LitJson;

namespace UnityPluginForWindowsPhone
{
	public class myIO
	{
		
		public myIO ()
		{
		}
		
		public static byte readByte(Message message)
		{
			byte i = message.getBuffer().readByte();
			return (byte) i;
		}
	
		/// <summary>
		/// Shifting before each OR puts the first byte in the high half. For example, the bytes
		/// 0x01, 0x02 give 0x0102, which is 258.
		/// </summary>
		public static short readShort(Message message)
	    {		
			short word0 = 0;
			for(int i=0;i<2;i++)
			{
				word0 <<= 8;
			    word0 |= (short)(0xff & message.getBuffer().readByte());
			}
			
	        return word0;
	    }
		
		public static byte[] readBytes(Message message)
		{
			int bufferSize = readInt(message);
			return message.getBuffer().readBytes(bufferSize);
		}
		
		public static long readLong(Message message)
		{
			long l = 0L;
			for(int i=0;i<8;i++)
			{
				l <<= 8;
			    l |= 0xff & message.getBuffer().readByte();
			}
			
			return l;
		}
		
		/// <summary>
		/// Builds the 8 bytes into the raw IEEE-754 bit pattern and then reinterprets those bits as
		/// a double, the reverse of writeDouble.
		/// </summary>
		public static double readDouble(Message message)
		{
			long l = 0L;
			for(int i=0;i<8;i++)
			{
				l <<= 8;
			    l |= 0xff & message.getBuffer().readByte();
			}			

			return BitConverter.Int64BitsToDouble(l);
		}
		
		public static int readInt(Message message)
		{
			int i = 0;			
			for(int j=0;j<4;j++)
			{
				i <<= 8;
			    i |= 0xff & message.getBuffer().readByte();
			}

	        return i;
		}
		
		public static bool readBoolean(Message message)
		{
			byte byte0 = message.getBuffer().readByte();
			return byte0 == 1;
		}
		
		public static char readChar(Message message)
		{
			short c = readShort(message);
			return (char)c;
		}
		
		/// <summary>
		/// The prefix counts characters, not bytes, and each character then takes two bytes, as
		/// readChar reads them.
		/// </summary>
		public static string readString(Message message)
		{
			short i = readShort(message);
			StringBuilder stringbuffer = new StringBuilder(i);
			for(int j = 0; j < i; j++)
			{
				char c = readChar(message);
				stringbuffer.Append(c);
			}
			
			return stringbuffer.ToString();
		}
		
		public static string[] readArrayString(Message message)
		{
			short i = readShort(message);
			string[] as_ = new string[i];
			for(int j = 0; j < i; j++)
			{
				as_[j] = readString(message);
			}
			
			return as_;
		}
		
		public static int[] readArrayInt(Message message)
		{
			short i = readShort(message);
			int[] ai = new int[i];
			for(int j = 0; j < i; j++)
			{
				ai[j] = readInt(message);
			}
			
			return ai;
		}
		
		/// <summary>
		/// Each element is a single byte widened to an int, so values range from 0 to 255.
		/// </summary>
		public static int[] readArrayByte(Message message)
		{
			short i = readShort(message);
			int[] ai = new int[i];
			for(int j = 0; j < i; j++)
			{
				ai[j] = readByte(message);
			}
			
			return ai;
		}
		public static void writeArrayInt(int[] ai, Message message)
		{
			writeShort((short)ai.Length, message);
			for(int i = 0; i < ai.Length; i++)
			{
				writeInt(ai[i], message);
			}
		}
		
		public static void writeArrayByte(int[] ai, Message message)
		{
			writeShort((short)ai.Length, message);
			for(int i = 0; i < ai.Length; i++)
			{
				writeByte(ai[i], message);
			}
		}
		
		/// <summary>
		/// Writes a 2-byte length j and then j bytes of abyte0, starting at offset i. The
		/// ensureAvail(j + 2) call covers both parts.
		/// </summary>
		public static void write(byte[] abyte0, int i, int j, Message message)
		{
			BufferData buffer = message.getBuffer();
			buffer.ensureAvail(j + 2);
			writeShort(j, message);
			message.getBuffer().writeBytes(abyte0, i, j);
		}
		
		
		/// <summary>
		/// Only the low 8 bits are kept, so 300 is written as 44.
		/// </summary>
		public static void writeByte(int i, Message message)
		{
			BufferData buffer = message.getBuffer();
			buffer.ensureAvail(1);
			message.getBuffer().writeByte((byte)i);
		}
		
		public static void writeBoolean(bool flag, Message message)
		{
			BufferData buffer = message.getBuffer();
			buffer.ensureAvail(1);
			if(flag)
			{
				message.getBuffer().writeByte(1);
			}
			else
			{
				message.getBuffer().writeByte(0);
			}			
		}
		
		public static void writeInt(int i, Message message)
		{
			BufferData buffer = message.getBuffer();
			buffer.ensureAvail(4);
			
			// Sends the bytes from the highest shift down, so 258 is written as 00 00 01 02.
			for(int j = 3; j >= 0; j--)
			{
				message.getBuffer().writeByte((byte)(i >> j * 8));
			}
		}
		
		public static void writeShort(short word0, Message message)
		{
			BufferData buffer = message.getBuffer();
			buffer.ensureAvail(2);
			for(int i = 1; i >= 0; i--)
			{
				message.getBuffer().writeByte((byte)(word0 >> i * 8));
			}
		}
		
		/// <summary>
		/// This overload keeps only the low 16 bits of i before writing.
		/// </summary>
		public static void writeShort(int i, Message message)
		{
			writeShort((short)i, message);
		}
		
		public static void writeLong(long l, Message message)
		{
			BufferData buffer = message.getBuffer();
			buffer.ensureAvail(8);
			
			for(int i = 7; i >= 0; i--)
			{
				message.getBuffer().writeByte((byte)(int)(l >> i * 8));
			}
		}
		
		public static void writeDouble(double d, Message message)
		{
			writeLong(BitConverter.DoubleToInt64Bits(d), message);
		}
		
		public static void writeChar(char c, Message message)
		{
			short word0 = (short)c;
			writeShort(word0, message);
		}
		
		/// <summary>
		/// A null string is written as a zero-length string, so a reader gets an empty string back.
		/// </summary>
		public static void writeString(string s, Message message)
		{
			if(s == null)
			{
				s = String.Empty;
			}
			
			BufferData buffer = message.getBuffer();
			int i = s.Length;
			buffer.ensureAvail(4 + 2 * i);
			
			writeShort((short)i, message);
			for(int j = 0; j < i; j++)
			{
				short word0 = (short)s[j];
				writeShort(word0, message);
			}
		}
		
		public static void writeArrayString(string[] a, Message message)
		{
			writeShort((short)a.Length, message);
			for(int i = 0; i < a.Length; i++)
			{
				writeString(a[i], message);
			}
		}

		/// <summary>
		/// Fills the array from the end while shifting i right, so 258 becomes {0, 0, 1, 2}.
		/// </summary>
		public static byte[] int2Bytes(int i)
		{
			byte[] result = new byte[4];
			
			for(int j = 3; j >= 0; j--)
			{
				result[j] = (byte)i;
				i >>= 8;
			}
			
			return result;
		}
		
		
		/// <summary>
		/// The inverse of int2Bytes. It reads only the first four bytes, so the array needs at
		/// least four.
		/// </summary>
		public static int bytes2Int(byte[] abyte0)
		{
			int i = 0;
			for(int j = 0; j < 4; j++)
			{
				i <<= 8;
				i |= 0xff & abyte0[j];
			}
			
			return i;
		}
	}
}

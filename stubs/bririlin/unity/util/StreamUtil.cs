// Stands in for the framework's binary writers: big-endian; a string is a short byte count and UTF-8 bytes.
using java.io;

namespace bririlin.unity.util
{
	public static class StreamUtil
	{
		public static void WriteByte(ByteArrayOutputStream s, sbyte v)
		{
			s.Write(v);
		}

		public static void WriteShort(ByteArrayOutputStream s, short v)
		{
			s.Write(v >> 8);
			s.Write(v);
		}

		public static void WriteInt(ByteArrayOutputStream s, int v)
		{
			s.Write(v >> 24);
			s.Write(v >> 16);
			s.Write(v >> 8);
			s.Write(v);
		}

		public static void WriteString(ByteArrayOutputStream s, string v)
		{
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(v);
			WriteShort(s, (short) bytes.Length);
			foreach (byte b in bytes)
			{
				s.Write(b);
			}
		}
	}
}

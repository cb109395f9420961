// Stands in for java.io.ByteArrayOutputStream.
using System.Collections.Generic;

namespace java.io
{
	public class ByteArrayOutputStream
	{
		private List<sbyte> bytes_ = new List<sbyte>();

		// Appends the low 8 bits of b.
		public void Write(int b)
		{
			bytes_.Add((sbyte) b);
		}

		public sbyte[] ToByteArray()
		{
			return bytes_.ToArray();
		}

		public void Close()
		{
		}
	}
}

// Stands in for the framework's bit-flag helpers.
namespace bririlin.unity.util
{
	public static class BitUtil
	{
		public static bool Check(int flags, int mask)
		{
			return (flags & mask) != 0;
		}

		public static int On(int flags, int mask)
		{
			return flags | mask;
		}

		public static int Off(int flags, int mask)
		{
			return flags & ~mask;
		}
	}
}

// Stands in for java.lang.System.
namespace java.lang
{
	public static class JSystem
	{
		public static void Arraycopy(object src, int srcPos, object dst, int dstPos, int len)
		{
			// Array.Copy widens primitives (int to long); Java's arraycopy throws there.
			System.Array.Copy((System.Array) src, srcPos, (System.Array) dst, dstPos, len);
		}
	}
}

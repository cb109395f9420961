// Stands in for java.lang.Math.
namespace java.lang
{
	public static class JMath
	{
		public static int Abs(int v)
		{
			return v < 0 ? -v : v;
		}
	}
}

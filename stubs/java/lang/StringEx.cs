// Stands in for java.lang.String's instance helpers, as statics.
namespace java.lang
{
	public static class StringEx
	{
		public static int Length(string s)
		{
			return s.Length;
		}
	}
}

// Stands in for java.lang.String's static helpers.
namespace java.lang
{
	public static class JString
	{
		public static string ValueOf(int v)
		{
			return v.ToString();
		}
	}
}

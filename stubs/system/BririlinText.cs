// Stands in for the framework's localisation table: the text as given.
namespace system
{
	public static class BririlinText
	{
		public static string LT(string text)
		{
			return text;
		}
	}
}

// Stands in for java.lang.Integer.
namespace java.lang
{
	public class JInteger
	{
		private int value_;

		public JInteger(int value)
		{
			value_ = value;
		}

		public int IntValue()
		{
			return value_;
		}

		public static int ParseInt(string s)
		{
			// Accepts surrounding whitespace, unlike Java, which throws for it.
			return int.Parse(s.Trim(), System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}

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
			return int.Parse(s.Trim(), System.Globalization.CultureInfo.InvariantCulture);
		}

		public override bool Equals(object o)
		{
			return o is JInteger && ((JInteger) o).value_ == value_;
		}

		public override int GetHashCode()
		{
			return value_;
		}

		public override string ToString()
		{
			return value_.ToString();
		}
	}
}
